/*
 * Shows the deposit enrollment disclaimer, bound to DepositEnrollDisclaimerViewModel and inflated
 * from its layout through LayoutResource. OnCreate binds the toolbar title to the view model and
 * turns on the up arrow.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Extensions;
    
namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Behind,
        Name = "selvavan.droid.activities.dashboard.deposit.DepositEnrollDisclaimerActivity"
    )]
    public class DepositEnrollDisclaimerActivity : AldevoActivity<DepositEnrollDisclaimerViewModel>
    {
        protected override int LayoutResource => Resource.Layout.DepositEnrollDisclaimerActivity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.BindToolbarTitle<DepositEnrollDisclaimerViewModel>();
            // SupportActionBar is used directly, so BindToolbarTitle has to have set it. No custom
            // up icon is given, unlike ManageDepositActivity.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
