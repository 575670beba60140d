/*
 * Shows the EditPayFromScreen form for EditPayFromViewModel in portrait, then sets the window
 * background, binds the toolbar title and enables the up arrow once the base form is created.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditPayFromActivity : FormActivity<EditPayFromViewModel>
    {
        protected override int LayoutResource => Resource.Layout.EditPayFromScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            // Runs before the toolbar call below, which relies on SupportActionBar already being
            // set.
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<EditPayFromViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
