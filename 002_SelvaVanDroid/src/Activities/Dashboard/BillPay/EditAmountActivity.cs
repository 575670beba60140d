/*
 * Edits an amount through the shared currency entry screen, adding only the window background, a
 * toolbar title bound to EditAmountViewModel, and an up arrow on top of
 * CurrencyFieldEntryActivity.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditAmountActivity : CurrencyFieldEntryActivity<EditAmountViewModel>
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<EditAmountViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
