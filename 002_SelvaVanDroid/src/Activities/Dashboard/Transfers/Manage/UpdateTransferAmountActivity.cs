/*
 * Changes a transfer amount through the shared currency entry screen, adding a toolbar title bound
 * to UpdateTransferAmountViewModel, an up arrow and the window background.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.Manage
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class UpdateTransferAmountActivity : CurrencyFieldEntryActivity<UpdateTransferAmountViewModel>
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.BindToolbarTitle<UpdateTransferAmountViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
        }
    }
}
