/*
 * Shows the ManageScheduledTransfersScreen for ManageScheduledTransfersViewModel in portrait,
 * binding the toolbar title, enabling the up arrow and setting the window background after the
 * base setup.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.Manage
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class ManageScheduledTransfersActivity : AldevoActivity<ManageScheduledTransfersViewModel>
    {
        protected override int LayoutResource => Resource.Layout.ManageScheduledTransfersScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // Here the toolbar is set up before the background, the reverse of the bill-pay
            // screens.
            this.BindToolbarTitle<ManageScheduledTransfersViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
        }
    }
}
