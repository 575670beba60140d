/*
 * MvvmCross messenger message that carries nothing beyond its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels
{
    public class FinalizeWorkflowMessage: MvxMessage
    {
        public FinalizeWorkflowMessage(object sender): base(sender) {}
    }
}
