/*
 * Shows the payee screen, bound to PayeesViewModel and inflated from the PayeesActivity layout
 * through LayoutResource. OnCreate sets up a toolbar with an up arrow and no title, applies the
 * statement background, and colours the pull-to-refresh spinner.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.BillPay;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.Behind,
        Name = "selvavan.droid.activities.dashboard.billpay.PayeesActivity",
        WindowSoftInputMode = SoftInput.AdjustResize
    )]
    public class PayeesActivity : AldevoActivity<PayeesViewModel>
    {
        protected override int LayoutResource => Resource.Layout.PayeesActivity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // The toolbar must be set as the support action bar before SupportActionBar can be
            // configured.
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.ico_statement_bg);

            SwipeRefreshLayout swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            // The spinner alternates between these two colour resources. Nothing in this class
            // starts or stops a refresh.
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.fuchsia, Resource.Color.royal);
        }
    }
}
