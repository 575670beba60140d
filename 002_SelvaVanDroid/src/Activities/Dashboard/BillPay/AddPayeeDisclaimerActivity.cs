/*
 * Shows the add-payee disclaimer screen in portrait, inflating AddPayeeDisclaimerScreen for
 * AddPayeeDisclaimerViewModel and adding only the window background, a bound toolbar title and an
 * up arrow.
 */
using Android.App;

using SelvaVan.Droid.Extensions;
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class AddPayeeDisclaimerActivity : AldevoActivity<AddPayeeDisclaimerViewModel>
    {
        protected override int LayoutResource => Resource.Layout.AddPayeeDisclaimerScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<AddPayeeDisclaimerViewModel>();
            // SupportActionBar is not assigned in this method, so it must already exist by the
            // time this line runs.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

        }

    }
}
