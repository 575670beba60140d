/*
 * An empty view model that only gives the add-payee container its own type to bind to.
 */
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.BillPay;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
	public sealed class AddPayeeWorkflowContainerViewModel : WorkflowContainerViewModel
	{
		public AddPayeeWorkflowContainerViewModel ()
		{
        }
	}
}
