/*
 * Drives the authentication code entry screen. Bindings feed it the view model's validate command,
 * loading state and error message. As soon as six characters are typed, the code is passed to that
 * command. While loading, input is disabled. When loading ends, input is enabled again and the
 * keyboard is shown. A new, non-empty error message shakes the page and vibrates the device. The
 * focus and touch handlers keep the soft keyboard tied to the code field.
 */
using System;

using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;

using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Constants;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;

namespace SelvaVan.Droid.UI.Activities.Login
{
    [Activity(
        Name = "selvavan.droid.activities.login.AuthenticationCodeActivity",
        Theme = "@style/AppTheme.Blue",
        ScreenOrientation = ScreenOrientation.SensorPortrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustNothing)]
    public class AuthenticationCodeActivity
        : AldevoActivity<AuthenticationCodeViewModel>
    {
        /// <summary>
        /// In Android vibration patterns, values alternate between waiting and vibrating in
        /// milliseconds. Here that is a 100 ms wait, a 100 ms buzz, a 100 ms pause and another 100
        /// ms buzz: two short pulses.
        /// </summary>
        private static readonly long[] VibrationPattern = new[] { 100L, 100L, 100L, 100L };
        private LinearLayout authCodePage;
        private FontTextView header;
        private TextView message;
        private TextView errorMessage;
        private EditText authCodeEditText;
        private TextView resendCode;
        private TextView sendCodeToEmail;

        private bool _isLoading;
        private string _errorMessageText;

        protected override int LayoutResource => Resource.Layout.activity_authentication_code;

        protected override bool HelpEnabled => false;

        /// <summary>
        /// Filled by the one-way binding in OnCreate from the view model's ValidateCodeCommand.
        /// </summary>
        public MvxAsyncCommand<string> ValidateCommand
        {
            get;
            set;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);

            // All views must be found before bindingSet.Apply, because the IsLoading and
            // ErrorMessageText setters can run during Apply and touch these fields.
            authCodePage = FindViewById<LinearLayout>(Resource.Id.authcode_page);
            header = FindViewById<FontTextView>(Resource.Id.header_textview);
            message = FindViewById<TextView>(Resource.Id.message_textview);
            errorMessage = FindViewById<TextView>(Resource.Id.error_message_textview);
            authCodeEditText = FindViewById<EditText>(Resource.Id.authCodeEditText);
            resendCode = FindViewById<TextView>(Resource.Id.resend_code_textview);
            sendCodeToEmail = FindViewById<TextView>(Resource.Id.send_code_to_email_textview);

            var bindingSet = this.CreateBindingSet<AuthenticationCodeActivity, AuthenticationCodeViewModel>();

            bindingSet.Bind(this).For(v => v.ValidateCommand).To(vm => vm.ValidateCodeCommand).OneWay();
            bindingSet.Bind(errorMessage).To(vm => vm.ErrorMessage).OneWay();
            // The same ErrorMessage value drives the view's visibility through the converter
            // registered as "InvisibleWhenNull".
            bindingSet.Bind(errorMessage).For(v => v.Visibility).To(vm => vm.ErrorMessage).WithConversion(
                                     "InvisibleWhenNull").OneWay();
            // Binding ErrorMessage to a property on the activity lets each change trigger the
            // shake and vibration in OnErrorMessageChange.
            bindingSet.Bind(this).For(a => a.ErrorMessageText).To(vm => vm.ErrorMessage).OneWay();
            bindingSet.Bind(this).For(b => b.IsLoading).To(vm => vm.IsLoading).OneWay();

            bindingSet.Apply();

            authCodeEditText.FocusChange += OnAuthCodeFocusChange;
            authCodeEditText.Touch += OnAuthCodeTouchEvent;
            authCodeEditText.AfterTextChanged += OnAuthCodeChange;
        }

        /// <summary>
        /// Only the FocusChange handler is detached here; the Touch and AfterTextChanged
        /// subscriptions remain.
        /// </summary>
        protected override void OnDestroy()
        {
            authCodeEditText.FocusChange -= OnAuthCodeFocusChange;

            base.OnDestroy();
        }

        /// <summary>
        /// Disables the code field while the view model is loading. When loading ends, it
        /// re-enables the field and brings the keyboard back for another attempt.
        /// </summary>
        public bool IsLoading
        {
            set
            {
                _isLoading = value;
                if (_isLoading)
                {
                    authCodeEditText.Enabled = false;
                }
                else
                {
                    authCodeEditText.Enabled = true;
                    authCodeEditText.ShowKeyboard();
                }
            }
            get
            {
                return _isLoading;
            }
        }

        public string ErrorMessageText
        {
            set
            {
                // The previous value is kept so OnErrorMessageChange can skip the feedback when
                // the message has not changed.
                var oldValue = _errorMessageText;
                _errorMessageText = value;
                OnErrorMessageChange(oldValue);
            }
            get
            {
                return _errorMessageText;
            }
        }

        protected virtual void OnErrorMessageChange(string oldValue)
        {
            // Feedback runs only for a non-empty message that differs from the previous one.
            // Clearing the error, or receiving the same message twice in a row, does nothing.
            if (!string.IsNullOrEmpty(ErrorMessageText) && ErrorMessageText != oldValue)
            {
                // Posting to the page queues the animation and vibration to run on the UI thread
                // after the current work.
                authCodePage.Post(() =>
                {
                    // Moves the page between 0 and 10 pixels sideways. CycleInterpolator(2) makes
                    // two full swings within the 300 ms.
                    var animator = ObjectAnimator.OfFloat(authCodePage, "translationX", new[] { 0f, 10f });
                    animator.SetInterpolator(new CycleInterpolator(2));
                    animator.SetDuration(300);
                    animator.Start();

                    var vibrator = GetSystemService(global::Android.Content.Context.VibratorService) as Vibrator;
                    // From API level 26 (O), the VibrationEffect overload is used; older versions
                    // use the pattern overload. In both, -1 means the pattern plays once without
                    // repeating.
                    if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
                    {
                        vibrator.Vibrate(VibrationEffect.CreateWaveform(VibrationPattern, -1));
                    }
                    else
                    {
                        vibrator.Vibrate(VibrationPattern, -1);
                    }
                });
            }
        }

        private void OnAuthCodeFocusChange(object sender, View.FocusChangeEventArgs args)
        {
            if (args.HasFocus)
            {
                authCodeEditText.ShowKeyboard();
            }
            else
            {
                authCodeEditText.HideKeyboard();
            }
        }

        private void OnAuthCodeTouchEvent(object sender, View.TouchEventArgs args)
        {
            // Acts only when the finger lifts, so one tap shows the keyboard once instead of on
            // every touch event.
            if (args.Event.Action == MotionEventActions.Up)
            {
                authCodeEditText.ShowKeyboard();
                authCodeEditText.RequestFocus();
            }
        }

        private void OnAuthCodeChange(object sender, EventArgs args)
        {
            // Validation fires only when the text is exactly six characters. For example, typing
            // the sixth digit of "123456" triggers it. The async command is started but not
            // awaited.
            if (authCodeEditText.Text.Length == 6)
            {
                ValidateCommand?.ExecuteAsync(authCodeEditText.Text);
            }

        }

        private void OnInputAuthCode()
        {
            errorMessage.Visibility = ViewStates.Invisible;
            if (authCodeEditText.Text.Length == 6)
            {
                ValidateCommand?.Execute(authCodeEditText.Text);
            }
        }
    }
}
