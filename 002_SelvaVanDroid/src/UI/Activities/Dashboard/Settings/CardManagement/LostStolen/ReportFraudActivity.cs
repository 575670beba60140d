/*
 * Hosts the report-fraud screen of the lost or stolen flow in its own container layout, portrait
 * only and resizing for the keyboard.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/AppTheme",
        Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.loststolen.ReportFraudActivity",
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public sealed class ReportFraudActivity :
        AldevoActivity<ReportFraudViewModel>
    {
        protected override int LayoutResource => Resource.Layout.more_settings_card_management_loststolen_fraud_container_layout;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must provide a toolbar, which becomes the action bar with a gold X in
            // place of the up arrow; no window background is set here.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.x_gold_ico);
        }
    }
}
