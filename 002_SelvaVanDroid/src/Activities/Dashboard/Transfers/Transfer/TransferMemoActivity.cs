/*
 * Transfer memo entry screen built on the shared string-field screen, adding a bound title, an up
 * button and the blue background.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer
{
    [Activity(
         Name = "selvavan.droid.activities.dashboard.transfers.transfer.TransferMemoActivity",
         Theme = "@style/TransparentStatusBar",
         ScreenOrientation = ScreenOrientation.Behind
     )]
    public class TransferMemoActivity : StringFieldEntryActivity<TransferMemoViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // Runs after base.OnCreate, which has to finish first so the toolbar this title binds
            // to already exists.
            this.BindToolbarTitle<TransferMemoViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
        }
    }
}
