/*
 * Shows the profile settings using the same handset and tablet hosting and the same settings
 * layout as the app login screen. On handsets it makes the activity's toolbar the action bar,
 * turns on the title and the up button, and binds the title to the view model. On tablets it
 * leaves the toolbar untouched.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings;
using SelvaVan.Droid.UI.Attributes;
using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Fragments.Dashboard.More
{
	[AldevoCompoundFragmentPresentation(
		HandsetActivityHostViewModelType = typeof(MoreContainerViewModel),
		HandsetFragmentContentId = Resource.Id.aldevo_activity_content_frame,
		TabletActivityHostViewModelType = typeof(DashboardViewModel),
		TabletFragmentHostViewType = typeof(SettingsFragment),
		TabletFragmentContentId = Resource.Id.fragment_content_frame)]
	[Register("ProfileFragment")]
    public class ProfileFragment : AldevoFragment<ProfileViewModel>
    {
		protected override int LayoutResource => Resource.Layout.fragment_settings;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			if(!Resources.GetBoolean(Resource.Boolean.isTablet))
			{
				// The cast throws InvalidCastException if the hosting activity is not an
				// AppCompatActivity.
				var appCompatActivity = (AppCompatActivity)Activity;
				var toolbar = appCompatActivity.FindViewById<Toolbar>(Resource.Id.toolbar);
				appCompatActivity.SetSupportActionBar(toolbar);
				appCompatActivity.SupportActionBar.SetDisplayShowTitleEnabled(true);
				appCompatActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

				// Unlike the app login screen, this screen does not forward a help key to the
				// container activity.
				var set = this.CreateBindingSet<ProfileFragment, ProfileViewModel>();
				set.Bind(appCompatActivity.SupportActionBar)
				   .For("Title")
				   .To(vm => vm.Title);
				set.Apply();
			}
           
		}
	}
}
