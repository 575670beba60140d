/*
 * Gives every transfer workflow step the shared help key "Transfers".
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers
{
    public abstract class TransferWorkflowViewModel : WorkflowViewModel
    {
        public override string HelpKey { get { return "Transfers"; } }
    }
}
