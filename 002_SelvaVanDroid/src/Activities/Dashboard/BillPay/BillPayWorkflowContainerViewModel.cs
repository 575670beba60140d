/*
 * An empty view model that only gives the bill-pay container activity its own type.
 */
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    public sealed class BillPayWorkflowContainerViewModel : WorkflowContainerViewModel
    {
        public BillPayWorkflowContainerViewModel()
        {

        }
    }
}
