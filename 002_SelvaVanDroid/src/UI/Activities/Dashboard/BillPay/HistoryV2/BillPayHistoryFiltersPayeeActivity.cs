/*
 * Binds the shared bill-pay history filter screen to the payee filters view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;

namespace SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2
{
    /// <summary>
    /// The registered Java name differs from the C# class name, so anything that launches this
    /// screen by Java name must use the registered one.
    /// </summary>
    [Activity(Theme = "@style/TransparentStatusBar",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize,
              Name = "selvavan.droid.ui.activities.dashboard.billpay.historyv2.BillPayPayeeHistoryFiltersActivity")]
    public class BillPayHistoryFiltersPayeeActivity : BillPayHistoryFiltersActivity<BillPayHistoryFiltersPayeeViewModel>
    {
        protected override int LayoutResource => Resource.Layout.payment_history_filters_layout;
    }
}
