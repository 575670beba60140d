/*
 * Form screen for the travel notification card list. It is shown in the routed_content area of the
 * travel notifications workflow container and uses the generic form layout.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    [MvxFragmentPresentation(typeof(TravelNotificationsWorkflowContainerViewModel), Resource.Id.routed_content)]
    [Register("MyCardsFragment")]
    public class MyCardsFragment : FormFragment<MyCardsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_form;
    }
}
