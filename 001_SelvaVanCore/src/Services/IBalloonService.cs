/*
 * Single-call contract: EnsureBalloons takes no arguments and returns nothing.
 */
namespace SelvaVan.Core.Services
{
    public interface IBalloonService
    {
        void EnsureBalloons();
    }
}
