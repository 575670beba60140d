/*
 * Accepts TLink links and reports through HasLink whether one is held.
 */
namespace SelvaVan.Core.Services
{
    public interface IDeepLinkRegistry<TLink>
    {
        void RegisterLink(TLink link);
        bool HasLink { get; }
    }
}
