/*
 * Hosts the bill-pay history inquiry screen in payment_history_activity_layout. It has a
 * close-icon toolbar and uses the splash drawable as window background.
 */
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using Android.App;
using Android.OS;

namespace SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2
{
    /// <summary>
    /// SingleTop means that launching this screen while it is already on top reuses that instance
    /// instead of stacking a new one.
    /// </summary>
    [Activity(Theme = "@style/TransparentStatusBar",
              LaunchMode = LaunchMode.SingleTop,
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize,
              Name = "selvavan.droid.activities.dashboard.billpay.historyv2.BillPayHistoryInquiryActivity")]
    public class BillPayHistoryInquiryActivity : AldevoActivity<BillPayHistoryInquiryViewModel>
    {
        protected override int LayoutResource => Resource.Layout.payment_history_activity_layout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must contain a view with id toolbar. The gold X replaces the up arrow,
            // and the title is hidden.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetNavigationIcon(Resource.Drawable.x_gold_ico);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.splash);
        }
    }
}
