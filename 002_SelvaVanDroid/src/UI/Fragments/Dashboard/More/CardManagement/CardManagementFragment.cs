/*
 * Card-management screen fragment that shows its layout in the place the presentation attribute
 * names for handsets or tablets. On handsets it also makes the host activity's toolbar_more the
 * support action bar, enables the up arrow and binds the bar's title to the view model's Title. On
 * tablets the toolbar is left untouched.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Droid.Fragments;
using MvvmCross.Binding.BindingContext;
using SelvaVan.Droid.UI.Attributes;
using System;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Droid.Fragments.Dashboard;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement
{
	/// <summary>
	/// Handsets place it in frame_container of the MoreContainerViewModel activity. Tablets place
	/// it in settings_card inside SettingsFragment, hosted by the DashboardViewModel activity.
	/// </summary>
	[AldevoCompoundFragmentPresentation(
		HandsetFragmentContentId = Resource.Id.frame_container,
		HandsetActivityHostViewModelType = typeof(MoreContainerViewModel),
		TabletFragmentContentId = Resource.Id.settings_card,
		TabletFragmentHostViewType = typeof(SettingsFragment),
		TabletActivityHostViewModelType = typeof(DashboardViewModel))]
	[Register(nameof(CardManagementFragment))]
	public class CardManagementFragment : AldevoFragment<CardManagementViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_card_management;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			// IsTablet is a boolean resource, so its value follows the device's resource
			// qualifiers.
			var tabletMode = Resources.GetBoolean(Resource.Boolean.IsTablet);

			if (!tabletMode)
			{
				// The cast requires an AppCompatActivity host, and that host's layout must contain
				// toolbar_more.
				var activity = (AppCompatActivity) Activity;
				var toolbar = activity.FindViewById<Toolbar>(Resource.Id.toolbar_more);

				activity.SetSupportActionBar(toolbar);
				activity.SupportActionBar.SetDisplayShowTitleEnabled(true);
				activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

				// The binding updates the action bar title whenever the view model's Title
				// changes.
				this.CreateBindingSet<CardManagementFragment, CardManagementViewModel>()
					.Bind(activity.SupportActionBar)
					.For(nameof(activity.SupportActionBar.Title))
					.To(vm => vm.Title)
					.Apply();
			}
		}
	}
}
