/*
 * Workflow container view model for deposits, adding nothing to its base.
 */
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
	public sealed class DepositWorkflowContainerViewModel : WorkflowContainerViewModel
	{
		public DepositWorkflowContainerViewModel()
			: base()
		{

		}
	}
}
