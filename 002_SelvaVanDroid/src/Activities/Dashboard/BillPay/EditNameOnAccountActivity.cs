/*
 * Edits the name on an account through StringFieldEntryActivity, adding the window background, a
 * toolbar title bound to EditNameOnAccountViewModel, and an up arrow.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditNameOnAccountActivity : StringFieldEntryActivity<EditNameOnAccountViewModel>
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<EditNameOnAccountViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
