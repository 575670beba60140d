/*
 * PIN-confirmation screen for changing the PIN. It sets up a toolbar with an Up button and no
 * title. It closes itself once ConfirmNewPinViewModel publishes PinUpdatedMessage, unsubscribing
 * in the same step.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

using SelvaVan.Core.ViewModels.Settings;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
    using MvvmCross.Droid.Views;
    using MvvmCross.Plugins.Messenger;
    using MvvmCross.Platform;

    [Activity(
        Name = "selvavan.droid.activities.dashboard.settings.ConfirmNewPinActivity",
        Theme = "@style/AppTheme.Blue",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden
    )]
    public sealed class ConfirmNewPinActivity : PINActivity<ConfirmNewPinViewModel>
    {
        /// <summary>
        /// The token is kept in a field because the MvvmCross messenger holds subscriptions weakly
        /// by default, so a dropped token can end the subscription early.
        /// </summary>
        private MvxSubscriptionToken _token;

        protected override int LayoutResource => Resource.Layout.pin_confirmation_form_activity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.WindowIgnoreSystemUI();
            this.SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            _token = Mvx.Resolve<IMvxMessenger>().Subscribe<ConfirmNewPinViewModel.PinUpdatedMessage>(msg =>
            {
                // The IsFinishing check stops a second message from calling Finish again while the
                // activity is already closing.
                if (this != null && !IsFinishing)
                {
                    Mvx.Resolve<IMvxMessenger>().Unsubscribe<ConfirmNewPinViewModel.PinUpdatedMessage>(_token);
                    this.Finish();
                }
            });
        }
    }
}
