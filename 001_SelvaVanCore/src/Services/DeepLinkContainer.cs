/*
 * Holds at most one pending account link: RegisterLink replaces any stored link, and Provide
 * returns it once and then clears it.
 */
#nullable enable
namespace SelvaVan.Core.Services
{
    public sealed class AccountLink
    {
        public string Id;
        public AccountLink(string id) => Id = id;
    }

    public class DeepLinkContainer : IDeepLinkContainer<AccountLink>
    {
        /// <summary>
        /// This is an explicit interface member, so it is callable only through IDeepLinkProvider;
        /// a second call without a new registration returns null.
        /// </summary>
        AccountLink? IDeepLinkProvider<AccountLink>.Provide()
        {
            AccountLink? link = _link;
            _link = null;
            return link;
        }

        public void RegisterLink(AccountLink? link) =>
            _link = link;

        public bool HasLink =>
            _link != null;

        private AccountLink? _link;
    }
}
