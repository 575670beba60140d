/*
 * Abstract base for bill-pay workflow screens that gives them all the bill-pay help key.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.BillPay
{
    public abstract class BillPayWorkflowViewModel : WorkflowViewModel
    {
        public override string HelpKey => "Help.BillPay";
        protected BillPayWorkflowViewModel() : base()
        {
        }
    }
}
