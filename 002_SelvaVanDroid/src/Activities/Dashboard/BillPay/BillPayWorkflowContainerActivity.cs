/*
 * Hosts the bill-pay workflow on Android. The generic WorkflowContainerActivity base, typed to
 * BillPayWorkflowContainerViewModel, does the hosting. OnCreate only adds the statement background
 * and a toolbar with a custom back arrow.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.BillPay;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(
            Theme = "@style/TransparentStatusBar",
            ScreenOrientation = ScreenOrientation.Behind,
            WindowSoftInputMode = SoftInput.AdjustResize,
            Name = "selvavan.droid.activities.dashboard.billpay.BillPayWorkflowContainerActivity"
    )]
    public sealed class BillPayWorkflowContainerActivity : WorkflowContainerActivity<BillPayWorkflowContainerViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetWindowBackgroundDrawable(Resource.Drawable.ico_statement_bg); // defer fade-in *on top of* the background image

            // This runs after base.OnCreate, because Resource.Id.toolbar must already be in the
            // inflated layout. SupportActionBar is only usable once this call has set it.
            SetSupportActionBar(base.FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.btn_back);
        }
    }
}
