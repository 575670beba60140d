/*
 * Shows the app login settings in one of two hosts: the more container on handsets, or the
 * settings fragment on tablets. On handsets, after the base view setup, it adopts the activity's
 * toolbar as the action bar, turns on the title and the up button, binds the title to the view
 * model, and copies the view model's help key to the container activity. On tablets none of these
 * steps run.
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
	[Register("AppLoginFragment")]
    public class AppLoginFragment : AldevoFragment<AppLoginViewModel>
    {
		protected override int LayoutResource => Resource.Layout.fragment_settings;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			// isTablet is a boolean resource, so this branch follows the resource qualifiers of
			// the current configuration.
			if(!Resources.GetBoolean(Resource.Boolean.isTablet))
			{
				// This is a hard cast, so a host that is not an AppCompatActivity throws
				// InvalidCastException.
				var appCompatActivity = (AppCompatActivity)Activity;
				var toolbar = appCompatActivity.FindViewById<Toolbar>(Resource.Id.toolbar);
				// The toolbar has to become the support action bar first, so that the next two
				// calls act on it.
				appCompatActivity.SetSupportActionBar(toolbar);
				appCompatActivity.SupportActionBar.SetDisplayShowTitleEnabled(true);
				appCompatActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

				// The binding pushes the view model's Title into the action bar's Title, so later
				// title changes also reach the toolbar.
				var set = this.CreateBindingSet<AppLoginFragment, AppLoginViewModel>();
				set.Bind(appCompatActivity.SupportActionBar)
				   .For("Title")
				   .To(vm => vm.Title);
				set.Apply();

				// The as-cast yields null for any other host activity, and in that case the help
				// key is not passed on.
				var container = appCompatActivity as MoreContainerActivity;
				if (container != null)
				{
					// This is a one-time copy, so later changes to the fragment's help key do not
					// reach the container.
					container.ViewModel.HelpKey = ViewModel.HelpKey;
				}
			}
		}
    }
}
