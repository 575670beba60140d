namespace SelvaVan.Core.Services
{
    /// <summary>
    /// One object that both takes a link (registry) and hands it out once (provider).
    /// </summary>
    public interface IDeepLinkContainer<TLink> : IDeepLinkProvider<TLink>, IDeepLinkRegistry<TLink>
    {
    }
}
