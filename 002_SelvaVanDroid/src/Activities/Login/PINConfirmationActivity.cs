/*
 * PIN-confirmation step of login. It shows a toolbar with an Up button and no title, disables
 * help, and paints the primary background. It stays open until EnableBalancePreviewActivity
 * publishes its StartedMessage, then finishes itself. The subscription lasts from creation until
 * OnDestroy.
 */
using System;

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
    using MvvmCross.Plugins.Messenger;
    using MvvmCross.Platform;

    [Activity(
        Name = "selvavan.droid.activities.login.PINConfirmationActivity",
        Theme = "@style/AppTheme.Blue",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden
    )]
    public sealed class PINConfirmationActivity : PINActivity<PINConfirmationViewModel>
    {
        private MvxSubscriptionToken _token;

        protected override int LayoutResource => Resource.Layout.pin_confirmation_form_activity;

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

            // The handler ignores the message contents. Any StartedMessage finishes this screen,
            // and the token is kept so the subscription can be removed in OnDestroy.
            _token = Mvx.Resolve<IMvxMessenger>().Subscribe<EnableBalancePreviewActivity.StartedMessage>(
                _ => Finish()
            );
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The subscription is released only at destroy time, so a message that arrives while
            // the activity is paused still finishes it.
            Mvx.Resolve<IMvxMessenger>().Unsubscribe<EnableBalancePreviewActivity.StartedMessage>(_token);
        }
    }
}
