/*
 * Hosts the travel notifications workflow in a container activity that resizes for the soft
 * keyboard. OnCreate installs the layout's toolbar as the support action bar before configuring
 * it. It then shows the home button with a close icon in place of the default arrow.
 */
using Android.App;
using SelvaVan.Core.ViewModels;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Views;
using Android.Graphics.Drawables;

namespace SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications
{
	[Activity(Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.AdjustResize, Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.travelnotifications.TravelNotificationsWorkflowContainerActivity", ScreenOrientation = ScreenOrientation.Behind)]
	public sealed class TravelNotificationsWorkflowContainerActivity : WorkflowContainerActivity<TravelNotificationsWorkflowContainerViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

			SetSupportActionBar(toolbar);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			// Only the icon changes; pressing it still raises the same home-as-up action as the
			// arrow.
			SupportActionBar.SetHomeAsUpIndicator(SelvaVan.Droid.Resource.Drawable.ic_action_close);
		}
	}
}
