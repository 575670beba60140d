/*
 * Edits a name as one text field on the shared string entry screen, with the window background, a
 * toolbar title bound to EditNameViewModel and an up arrow.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme = "@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditNameActivity : StringFieldEntryActivity<EditNameViewModel>
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<EditNameViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
