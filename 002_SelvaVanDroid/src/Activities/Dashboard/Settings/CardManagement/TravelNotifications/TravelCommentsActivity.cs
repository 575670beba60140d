/*
 * Hosts the travel comments entry screen. It reuses the string field entry activity and adds only
 * a toolbar title bound to TravelCommentsViewModel and an up arrow. Both are set after
 * base.OnCreate has run.
 */
using Android.App;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Extensions;
using Android.Content.PM;
using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications
{
	[Activity(Theme = "@style/AppTheme", Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.travelnotifications.TravelCommentsActivity",
		ScreenOrientation = ScreenOrientation.Behind)]
	public class TravelCommentsActivity : StringFieldEntryActivity<TravelCommentsViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.BindToolbarTitle<TravelCommentsViewModel>();
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
		}
	}
}
