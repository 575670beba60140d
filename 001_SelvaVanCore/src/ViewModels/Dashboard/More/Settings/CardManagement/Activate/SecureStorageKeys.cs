using SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
    /// <summary>
    /// Secure storage keys of the fingerprint state that card activation resets.
    /// </summary>
    public static class SecureStorageKeys
    {
        public const string FingerprintSecurity = StorageKeys.DeviceEnrolledForFingerprint;
        public const string FingerprintActive = StorageKeys.IS_TOUCH_ON;
    }
}
