/*
 * Date selection step of the travel notifications workflow. All layout and behavior come from
 * TravelNotificationDateSelectionFormFragment; this class only fixes its view model type and its
 * presentation in routed_content.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    [MvxFragmentPresentation(typeof(TravelNotificationsWorkflowContainerViewModel), Resource.Id.routed_content)]
    [Register("selvavan.droid.fragments.dashboard.settings.cardmanagement.travelnotifications.traveldatesfragment")]
    public class TravelDatesFragment : TravelNotificationDateSelectionFormFragment<TravelDatesViewModel>
    {
    }
}
