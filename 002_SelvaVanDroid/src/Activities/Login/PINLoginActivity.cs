/*
 * PIN entry screen for login. It uses the shared PIN base with its own layout, disables help, and
 * shows a toolbar with an Up button and no title over the primary window background.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;

using MvvmCross.Droid.Views;


namespace SelvaVan.Droid.Activities.Login
{
    [Activity(
        Name = "selvavan.droid.activities.login.PINLoginActivity",
        Theme = "@style/AppTheme.Blue",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden
    )]
    public sealed class PINLoginActivity : PINActivity<PINLoginViewModel>
    {

        protected override int LayoutResource => Resource.Layout.pin_login_form_activity;

        /// <summary>
        /// Help is turned off for this login-flow screen.
        /// </summary>
        protected override bool HelpEnabled => false;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.WindowIgnoreSystemUI();
            this.SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            // set window background
            this.SetWindowBackgroundDrawable(Resource.Drawable.background_primary);
        }


    }
}
