/*
 * Shows the lockout screen for authentication codes; after the base setup it only sets the window
 * background, with no toolbar or handlers.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace SelvaVan.Droid.UI.Activities.Login
{
    [Activity(
        Name = "selvavan.droid.activities.login.LockedOutAuthCodeActivity",
        Theme = "@style/AppTheme.Blue",
        ScreenOrientation = ScreenOrientation.SensorPortrait)]
    public class LockedOutAuthCodeActivity
        : AldevoActivity<LockedOutAuthCodeViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_lockout_authcode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);
        }
    }
}
