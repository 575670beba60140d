/*
 * Review step of the travel notifications workflow, placed in the container's content_frame rather
 * than routed_content. On each view creation it binds the toolbar title, adds row dividers on
 * phones and asks the view model to show the notifications.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    [MvxFragmentPresentation(typeof(TravelNotificationsWorkflowContainerViewModel), Resource.Id.content_frame)]
    [Register("ReviewTravelNotificationsFragment")]
    public class ReviewTravelNotificationsFragment : AldevoFragment<ReviewTravelNotificationsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_review_travel_notifications;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The instance is retained across configuration changes, but the view setup and the
            // command below still run for each recreated view.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            this.BindToolbarTitle();

            // The isTablet boolean resource picks the branch: tablets get no divider decoration
            // here.
            if (!Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.simpleRecyclerView);
                recyclerView.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.line_divider, false, true));
            }

            // Runs on every view creation, without the savedInstanceState check that
            // AccountsFragment and SettingsFragment make.
            ViewModel.ShowTravelNotificationsCommand.Execute();
        }
    }
}
