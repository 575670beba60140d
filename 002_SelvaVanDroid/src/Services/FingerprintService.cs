/*
 * Reports whether the device can use fingerprint authentication, meaning hardware is present and
 * at least one fingerprint is enrolled, and maps that to a BiometricType.
 */
using SelvaVan.Core.Services;
using Android.App;
using Android.Content;
using Android.Hardware.Fingerprints;
using Android.Support.V4.Hardware.Fingerprint;
using MvvmCross.Platform.Droid;

namespace SelvaVan.Droid.Services
{
    public class FingerprintService : IFingerprintService
    {
        /// <summary>
        /// Application context from MvvmCross, so the check does not depend on a current activity.
        /// </summary>
        private readonly Context _applicationContext;

        public FingerprintService(IMvxAndroidGlobals globals)
        {
            this._applicationContext = globals.ApplicationContext;
        }

        public bool HasFingerprint
        {
            get
            {
                // Support to M - Fingerprint APIs
                var compatManager = FingerprintManagerCompat.From(this._applicationContext);
                // The platform FingerprintManager path below runs only when the compat lookup
                // yields null.
                if (compatManager != null)
                {
                    // Both must hold, so hardware with no enrolled fingerprint reports false.
                    return compatManager.IsHardwareDetected && compatManager.HasEnrolledFingerprints;
                }

                // Support only M+ - Fingerprint APIs
                var manager = (FingerprintManager)_applicationContext.GetSystemService(Java.Lang.Class.FromType(typeof(FingerprintManager)));
                return manager.IsHardwareDetected && manager.HasEnrolledFingerprints;
            }
        }

        /// <summary>
        /// Android fingerprint support is reported as Fingerprint.
        /// </summary>
        public BiometricType SupportedBiometricType
        {
            get
            {
                if (HasFingerprint)
                    return BiometricType.Fingerprint;

                return BiometricType.None;
            }
        }
}
}
