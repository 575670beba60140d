/*
 * Shows the screen for a failed authentication-code delivery by SMS or email, with the help option
 * turned off. A button opens the phone dialer with the support number filled in. Back closes the
 * screen and also asks the view model to return to login.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using Android.Content.PM;

namespace SelvaVan.Droid.UI.Activities.Login
{
    [Activity(
         Name = "selvavan.droid.activities.login.AuthCodeFailedSmsEmailActivity",
         Theme = "@style/AppTheme.Blue",
         ScreenOrientation = ScreenOrientation.SensorPortrait,
         WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustNothing)]
    public class AuthCodeFailedSmsEmailActivity : AldevoActivity<AuthCodeFailedSmsEmailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_auth_code_failed_sms_email;

        private FontButton callSupportButton;

        protected override bool HelpEnabled => false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);
            callSupportButton = FindViewById<FontButton>(Resource.Id.button_call_bank);
            callSupportButton.Click += OnCallSupport;
        }


        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // Runs after the base Back handling, so the screen closes and the view model then
            // leads back to login.
            ViewModel.GoToLogin();
        }

        /// <summary>
        /// ActionDial only opens the dialer with the number filled in; the user still places the
        /// call, so no call permission is involved.
        /// </summary>
        void OnCallSupport(object sender, EventArgs args)
        {
            var dial = Android.Net.Uri.Parse("tel:" + ViewModel.SupportNumber);
            var phoneIntent = new Intent(Intent.ActionDial, dial);
            StartActivity(phoneIntent);
        }
    }
}
