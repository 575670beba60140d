/*
 * Create-or-update PIN screen with an Up button and no toolbar title. It subscribes to
 * ConfirmNewPinViewModel.PinUpdatedMessage, not a message of its own view model. When the
 * confirmation step finishes updating the PIN, this screen closes too, unsubscribing as it does.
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
        Name = "selvavan.droid.activities.dashboard.settings.CreateOrUpdatePinActivity",
        Theme = "@style/AppTheme.Blue",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden
    )]
    public sealed class CreateOrUpdatePinActivity : PINActivity<CreateOrUpdatePinViewModel>
    {
        /// <summary>
        /// The token is kept in a field because the MvvmCross messenger holds subscriptions weakly
        /// by default, so a dropped token can end the subscription early.
        /// </summary>
        private MvxSubscriptionToken _token;

        protected override int LayoutResource => Resource.Layout.create_update_pin_form_activity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.WindowIgnoreSystemUI();
            this.SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            _token = Mvx.Resolve<IMvxMessenger>().Subscribe<ConfirmNewPinViewModel.PinUpdatedMessage>(msg =>
            {
                // The IsFinishing check prevents a repeated Finish call once the activity is
                // already closing.
                if (this != null && !IsFinishing)
                {
                    Mvx.Resolve<IMvxMessenger>().Unsubscribe<ConfirmNewPinViewModel.PinUpdatedMessage>(_token);
                    this.Finish();
                }
            });
        }


    }
}
