/*
 * Modal dialog that runs a fingerprint scan with the static CryptoObject and reports one
 * FingerprintCipherResult. OnResume starts the scan with a fresh CancellationSignal and OnPause
 * cancels it, so the sensor listens only while the dialog is in front. FingerprintCallback routes
 * scan events to the status handlers, which show a message and icon and then, through
 * TimeMachine.Future, exit or reset to the ready state. The buttons, the back key and the timed
 * paths all end in Exit, which reports to the registered IFingerprintResultProvider and dismisses
 * the dialog.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Support.V4.OS;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Services;
using SelvaVan.Droid.Services;
using SelvaVan.Droid.Utilities;
using MvvmCross.Platform;
using Cheesebaron.MvxPlugins.Settings.Interfaces;

namespace SelvaVan.Droid.Fragments.Login
{
    [Register("selvavan.droid.fragments.login.FingerprintAuthenticationDialogFragment")]
    public class FingerprintAuthenticationDialogFragment : DialogFragment
    {
        private const long ErrorTimeoutMillis = 1600;
        private const long SuccessTimeoutMillis = 1300;
        /// <summary>
        /// After this many rejected fingerprints the dialog gives up with Failed.
        /// </summary>
        private const int MaxAttempts = 3;

        private FingerprintManagerCompat _fingerprintManager;
        private CancellationSignal _cancellationSignal;
        /// <summary>
        /// Counts rejections for this dialog instance; help and error events do not add to it.
        /// </summary>
        private int _attempts;

        private Button _buttonCancel;
        private Button _buttonPin;
        private ImageView _imageStatus;
        private TextView _textStatus;

        /// <summary>
        /// Must be set before the dialog resumes, since OnResume passes it to Authenticate. It is
        /// static, so it outlives this instance and is cleared in Exit.
        /// </summary>
        public static FingerprintManagerCompat.CryptoObject CryptoObject { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _fingerprintManager = FingerprintManagerCompat.From(Activity);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Taps outside the dialog are ignored; the back key still cancels through
            // OnCancel(IDialogInterface).
            Dialog.SetCanceledOnTouchOutside(false);

            var root = inflater.Inflate(Resource.Layout.fragment_fingerprint_dialog, container, false);

            return root;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            _buttonCancel = view.FindViewById<Button>(Resource.Id.cancel_button);
            _buttonPin = view.FindViewById<Button>(Resource.Id.pin_button);
            _imageStatus = view.FindViewById<ImageView>(Resource.Id.img_status);
            _textStatus = view.FindViewById<TextView>(Resource.Id.status_text);

            // The PIN button shows only when the stored PIN flag is true, and the flag reads false
            // when the setting is absent.
            var isPinSetup = Mvx.Resolve<ISettings>().GetValue("com.aldevo.banking.mobile.PinSetup", false);

            _buttonPin.Visibility = isPinSetup
                ? ViewStates.Visible
                : ViewStates.Gone;

            _buttonCancel.Click += OnCancel;
            _buttonPin.Click += OnFallback;
        }

        public override void OnResume()
        {
            base.OnResume();

            // A cancelled CancellationSignal stays cancelled, so each resume needs a new one to
            // start a new scan.
            _cancellationSignal = new CancellationSignal();

            _fingerprintManager.Authenticate(CryptoObject, 0, _cancellationSignal, CreateFingerprintCallback(), null);
        }

        public override void OnPause()
        {
            // Any error reported after this cancel finds the signal cancelled, so OnError does not
            // exit the dialog.
            _cancellationSignal?.Cancel();

            base.OnPause();
        }

        private FingerprintCallback CreateFingerprintCallback()
        {
            return new FingerprintCallback(
                success: OnSuccess,
                failed: OnFailure,
                help: OnHelp,
                error: OnError);
        }

        private void OnSuccess(FingerprintManagerCompat.AuthenticationResult result)
        {
            _textStatus.SetText(Resource.String.fingerprint_authenticated);
            _imageStatus.SetImageResource(Resource.Drawable.fp_icn_success);

            // The success text and icon stay up for SuccessTimeoutMillis (1300 ms) before
            // HandleSuccess passes the CryptoObject cipher, or null, to Exit.
            TimeMachine.Future(HandleSuccess, SuccessTimeoutMillis);
        }

        private void HandleSuccess()
        {
            Exit(new FingerprintCipherResult(CryptoObject?.Cipher));
        }

        private void OnFailure()
        {
            _textStatus.SetText(Resource.String.fingerprint_failed);
            _imageStatus.SetImageResource(Resource.Drawable.fp_icn_error);

            TimeMachine.Future(HandleFailure, ErrorTimeoutMillis);
        }

        private void HandleFailure()
        {
            // Example with MaxAttempts 3: the first and second rejections return to the ready text
            // and icon. The third makes _attempts 3, which meets the limit, so the dialog exits
            // with Failed.
            _attempts++;

            if (_attempts >= MaxAttempts)
            {
                Exit(new FingerprintCipherResult(FingerprintResult.FingerprintStatus.Failed));

                return;
            }

            _textStatus.SetText(Resource.String.fingerprint_ready);
            _imageStatus.SetImageResource(Resource.Drawable.fingerprint);
        }

        private void OnHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
        {
            // Help is a hint, not an attempt. The message shows for ErrorTimeoutMillis, then the
            // ready text returns; no attempt is counted and the icon is left unchanged.
            _textStatus.Text = helpString.ToString();

            TimeMachine.Future(() => _textStatus.SetText(Resource.String.fingerprint_ready), ErrorTimeoutMillis);
        }

        private void OnError(int errMsgId, Java.Lang.ICharSequence errString)
        {
            _textStatus.Text = errString.ToString();
            _imageStatus.SetImageResource(Resource.Drawable.fp_icn_error);

            // An error ends the scan session; unless the scan was cancelled here on pause, the
            // dialog exits as cancelled after the error delay, so the user can retry or use the PIN.
            if (_cancellationSignal != null && _cancellationSignal.IsCanceled)
            {
                return;
            }

            TimeMachine.Future(
                () =>
                {
                    Exit(new FingerprintCipherResult(FingerprintResult.FingerprintStatus.Cancelled));
                },
                ErrorTimeoutMillis);
        }
        private void OnCancel(object sender, EventArgs args)
        {
            Exit(new FingerprintCipherResult(FingerprintResult.FingerprintStatus.Cancelled));
        }

        private void OnFallback(object sender, EventArgs args)
        {
            Exit(new FingerprintCipherResult(FingerprintResult.FingerprintStatus.Fallback));
        }

        /// <summary>
        /// Called when the dialog itself is cancelled, as by the back key, and reports the same
        /// Cancelled status as the cancel button.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            Exit(new FingerprintCipherResult(FingerprintResult.FingerprintStatus.Cancelled));
        }

        private void Exit(FingerprintCipherResult result)
        {
            // Resolved at exit time, so the result reaches the provider registered now. With no
            // Instance the result is dropped, but the provider is still unregistered and the
            // dialog still closes.
            var resultProvider = Mvx.Resolve<IFingerprintResultProvider>();

            resultProvider.Instance?.SetResult(result);

            resultProvider.Unregister();

            // Clearing the static means the next dialog needs a new CryptoObject before it
            // resumes.
            CryptoObject = null;

            Dismiss();
        }
    }
}
