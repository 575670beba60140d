/*
 * Adapts the support-library fingerprint AuthenticationCallback to delegates, forwarding each of
 * its four events to the action given for it.
 */
using System;
using Android.Support.V4.Hardware.Fingerprint;
using Java.Lang;

namespace SelvaVan.Droid.Fragments.Login
{
    internal class FingerprintCallback : FingerprintManagerCompat.AuthenticationCallback
    {
        private readonly Action<FingerprintManagerCompat.AuthenticationResult> _onSuccess;
        private readonly Action _onFailed;
        private readonly Action<int, ICharSequence> _onHelp;
        private readonly Action<int, ICharSequence> _onError;

        public FingerprintCallback(Action<FingerprintManagerCompat.AuthenticationResult> success, Action failed, Action<int, ICharSequence> help = null, Action<int, ICharSequence> error = null)
        {
            _onSuccess = success;
            _onFailed = failed;
            // A null help or error action falls back to the base method group, bound non-virtually
            // at construction, so the override that invokes it does not call itself again.
            _onHelp = help ?? base.OnAuthenticationHelp;
            _onError = error ?? base.OnAuthenticationError;
        }

        public override void OnAuthenticationFailed()
        {
            // Success and failed have no fallback, so a null one throws NullReferenceException
            // when its event arrives.
            _onFailed.Invoke();
        }

        public override void OnAuthenticationHelp(int helpMsgId, ICharSequence helpString)
        {
            _onHelp.Invoke(helpMsgId, helpString);
        }

        public override void OnAuthenticationError(int errMsgId, ICharSequence errString)
        {
            _onError.Invoke(errMsgId, errString);
        }

        public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
        {
            _onSuccess.Invoke(result);
        }
    }
}
