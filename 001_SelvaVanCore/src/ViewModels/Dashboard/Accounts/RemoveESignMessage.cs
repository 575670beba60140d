/*
 * Messenger message named RemoveESign that carries only its sender, with no other data.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts

{
    public class RemoveESignMessage : MvxMessage
    {
        public RemoveESignMessage(object sender) : base(sender)
        {
            
        }
    }
}
