/*
 * Messenger message carrying only its sender, published to ask for accounts to reload.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class ReloadAccountsMessage : MvxMessage
    {
        public ReloadAccountsMessage(object sender) : base(sender)
        {
        }
    }
}
