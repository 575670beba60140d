/*
 * Edits an account number as a single text field, reusing StringFieldEntryActivity and adding the
 * window background, a toolbar title bound to EditAccountNumberViewModel, and an up arrow.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditAccountNumberActivity : StringFieldEntryActivity<EditAccountNumberViewModel>
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<EditAccountNumberViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
