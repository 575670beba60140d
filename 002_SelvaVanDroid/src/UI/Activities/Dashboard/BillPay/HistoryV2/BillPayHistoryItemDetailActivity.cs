/*
 * Hosts the detail view of one bill-pay history item, with a toolbar and the splash drawable as
 * window background.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2
{
    [Activity(Theme = "@style/TransparentStatusBar",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize,
              Name = "selvavan.droid.ui.activities.dashboard.billpay.historyv2.BillPayHistoryItemDetailActivity")]
    public class BillPayHistoryItemDetailActivity : Droid.Activities.AldevoActivity<BillPayHistoryItemDetailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.payment_history_item_detail_layout;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Unlike the sibling history screens, no navigation icon is set here, so the toolbar
            // keeps its default up indicator; the title text is hidden.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            // Uses the same splash drawable as the other history screens.
            this.SetWindowBackgroundDrawable(Resource.Drawable.splash);
        }
    }
}
