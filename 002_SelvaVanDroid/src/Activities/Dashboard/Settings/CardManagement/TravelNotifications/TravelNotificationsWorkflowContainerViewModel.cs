/*
 * Workflow container view model for travel notifications; its constructor only calls the base
 * constructor.
 */
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications
{
	public sealed class TravelNotificationsWorkflowContainerViewModel : WorkflowContainerViewModel
	{
		public TravelNotificationsWorkflowContainerViewModel()
			: base()
		{

		}
	}
}
