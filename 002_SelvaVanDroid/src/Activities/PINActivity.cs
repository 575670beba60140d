/*
 * Base class for PIN screens. It finds the PIN entry view and a background view, and reopens the
 * keyboard whenever the background is tapped. When the view model raises OnWrongPin, it shakes the
 * entry view and vibrates. Both subscriptions made in OnCreate are removed in OnDestroy.
 */
using System;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using Android.Animation;
using Android.OS;
using Android.Views;
using Android.Views.Animations;

namespace SelvaVan.Droid.Activities
{
    public abstract class PINActivity<TViewModel> : AldevoActivity<TViewModel> where TViewModel : PINViewModel
    {
        public PinEntryView PinEntryView { get; private set; }
        private View _backgroundClickInterceptor;

        /// <summary>
        /// Android reads this as alternating off and on times in milliseconds: wait 100, buzz 100,
        /// wait 100, buzz 100, which gives two short pulses.
        /// </summary>
        private static readonly long[] VibrationPattern = {100, 100, 100, 100};

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _backgroundClickInterceptor = FindViewById(Resource.Id.background_click_interceptor);
            PinEntryView = FindViewById<PinEntryView>(Resource.Id.pinEntryView);

            _backgroundClickInterceptor.Click += OnBackgroundClicked;
            ViewModel.OnWrongPin += OnWrongPin;
        }

        private void OnBackgroundClicked(object sender, EventArgs args)
        {
            PinEntryView.ShowKeyboard();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _backgroundClickInterceptor.Click -= OnBackgroundClicked;
            ViewModel.OnWrongPin -= OnWrongPin;
        }

        private void OnWrongPin(object sender, EventArgs args)
        {
            // Post queues the animation and vibration on the view's UI thread.
            PinEntryView.Post(() =>
            {
                var animator = ObjectAnimator.OfFloat(PinEntryView, "translationX", 0, 10);
                // CycleInterpolator(2) swings the view between 0 and 10 pixels and back twice
                // within the 300 ms.
                animator.SetInterpolator(new CycleInterpolator(2));
                animator.SetDuration(300);
                animator.Start();

                ((Vibrator) GetSystemService("vibrator")).Vibrate(VibrationPattern, -1);
            });

            // The keyboard is reopened right away, not inside the posted block.
            PinEntryView.ShowKeyboard();
        }
    }
}
