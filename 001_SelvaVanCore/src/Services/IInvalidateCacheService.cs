/*
 * Register takes IInvalidatable instances; Invalidate takes no arguments and mirrors
 * IInvalidatable.Invalidate.
 */
namespace SelvaVan.Core.Services
{
    public interface IInvalidateCacheService
    {
        void Register(IInvalidatable invalidate);

        void Invalidate();
    }
}
