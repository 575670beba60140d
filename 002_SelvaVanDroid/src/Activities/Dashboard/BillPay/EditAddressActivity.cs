/*
 * Shows the EditAddressScreen form for EditAddressViewModel in portrait, setting the window
 * background, binding the toolbar title and enabling up navigation after the base form setup.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditAddressActivity : FormActivity<EditAddressViewModel>
    {
        protected override int LayoutResource => Resource.Layout.EditAddressScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            // The base form setup runs first, and the window and toolbar calls follow it.
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<EditAddressViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }
    }
}
