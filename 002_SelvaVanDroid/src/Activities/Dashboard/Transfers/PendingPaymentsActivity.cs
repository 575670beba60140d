/*
 * Shows the PendingPaymentsScreen for PendingPaymentsViewModel in portrait, then sets the window
 * background, binds the toolbar title and enables up navigation after the base setup.
 */
using Android.App;
using SelvaVan.Core.ViewModels.BillPay.PendingPayments;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class PendingPaymentsActivity : AldevoActivity<PendingPaymentsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.PendingPaymentsScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<PendingPaymentsViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
