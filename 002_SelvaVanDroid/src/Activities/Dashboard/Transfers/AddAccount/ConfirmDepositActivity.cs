/*
 * Deposit confirmation screen that reuses the currency entry screen and adds a bound toolbar title
 * and a close icon in place of the usual up arrow.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount
{
    [Activity(
         Name = "selvavan.droid.activities.dashboard.transfers.ConfirmDepositActivity",
         Theme = "@style/AppTheme",
         ScreenOrientation = ScreenOrientation.Behind
     )]
    public class ConfirmDepositActivity : CurrencyFieldEntryActivity<ConfirmDepositViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.BindToolbarTitle<ConfirmDepositViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // Replacing the up indicator makes the home button show a close icon while keeping the
            // same navigation action.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close);
        }
    }
}
