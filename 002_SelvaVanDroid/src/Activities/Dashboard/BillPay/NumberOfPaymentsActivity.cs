/*
 * Shows the NumberOfPaymentsScreen form for NumberOfPaymentsViewModel in portrait, then sets the
 * window background, binds the toolbar title and enables up navigation after the base form setup.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class NumberOfPaymentsActivity : FormActivity<NumberOfPaymentsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.NumberOfPaymentsScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<NumberOfPaymentsViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
