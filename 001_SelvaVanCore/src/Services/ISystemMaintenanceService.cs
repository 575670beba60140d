/*
 * Single call that shows system maintenance, with no arguments or result.
 */
namespace SelvaVan.Core.Services
{
    public interface ISystemMaintenanceService
    {
        void ShowSystemMaintenance();
    }
}
