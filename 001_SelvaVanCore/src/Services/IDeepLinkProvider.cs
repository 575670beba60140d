/*
 * Generic source that yields one TLink on each Provide call.
 */
namespace SelvaVan.Core.Services
{
    public interface IDeepLinkProvider<TLink>
    {
        TLink Provide();
    }
}
