/*
 * Binds the shared bill-pay history filter screen to the aggregate filters view model, registered
 * under an explicit Java class name.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;

namespace SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2
{
    [Activity(Theme = "@style/TransparentStatusBar",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize,
              Name = "selvavan.droid.ui.activities.dashboard.billpay.historyv2.BillPayHistoryFiltersAggregateActivity")]
    public class BillPayHistoryFiltersAggregateActivity : BillPayHistoryFiltersActivity<BillPayHistoryFiltersAggregateViewModel>
    {
        /// <summary>
        /// Repeats the base class's layout, so this screen uses the same filter form.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.payment_history_filters_layout;
    }
}
