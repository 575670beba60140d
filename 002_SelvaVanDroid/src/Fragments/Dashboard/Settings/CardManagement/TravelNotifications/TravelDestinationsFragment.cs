/*
 * Destination entry step of the travel notifications workflow, built on StringFieldEntryFragment
 * and shown in routed_content. After the base view setup it recolors the tvOrDividerLabel text to
 * the gray text color.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications;
using MvvmCross.Droid.Views.Attributes;


namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    [MvxFragmentPresentation(typeof(TravelNotificationsWorkflowContainerViewModel), Resource.Id.routed_content)]
    [Register("selvavan.droid.fragments.dashboard.settings.cardmanagement.travelnotifications.TravelDestinationsFragment")]
    public class TravelDestinationsFragment : StringFieldEntryFragment<TravelDestinationsViewModel>
    {
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // Called first so the base setup is finished before the label is changed.
            base.OnViewCreated(view, savedInstanceState);

            var orDividerLabel = view.FindViewById<TextView>(Resource.Id.tvOrDividerLabel);
            // ContextCompat.GetColor returns a packed ARGB int, which Android.Graphics.Color wraps
            // for SetTextColor.
            orDividerLabel.SetTextColor(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(this.Activity, Resource.Color.aldevoGrayText)));
        }
    }
}
