using SelvaVan.Core.Constants;

namespace SelvaVan.Core
{
    /// <summary>
    /// Secure-storage keys of the sign-in token and the device id sent with every request.
    /// </summary>
    public static class AldevoStorageKeys
    {
        public const string BearerToken = SecurityKeys.LoginToken;
        public const string DeviceId = "UniqueDeviceId";
    }

    /// <summary>
    /// Secure-storage keys of the remembered member; cleared together on a fresh install.
    /// </summary>
    public static class SecureKeys
    {
        public const string UserId = "com.aldevo.banking.mobile.UserId";
        public const string Username = "SavedUsername";
        public const string Password = "com.aldevo.banking.mobile.Password";
        public const string Fingerprint = StorageKeys.IS_TOUCH_ON;
        public const string IsElevated = "com.aldevo.banking.mobile.IsElevated";
    }

    /// <summary>
    /// Settings keys (bool flags) of the login screen. Quick login is offered once a PIN is set
    /// up (the flag PIN confirmation writes and settings switch off).
    /// </summary>
    public static class SettingsRepositoryKeys
    {
        public const string UserSignedIn = "com.aldevo.banking.mobile.UserSignedIn";
        public const string HasAcceptedMobileLoginTerms = SettingsKeys.PinEnabled;
    }

    /// <summary>
    /// App-wide settings key and the look of edit labels.
    /// </summary>
    public static class AppSettings
    {
        public const string ResetAppAfter3MinutesInactive = "com.aldevo.banking.mobile.ResetAppAfter3MinutesInactive";
        public const string LightTextColor = "#9B9B9B";
        public const ViewModels.Image RightArrow = ViewModels.Image.ChevronRight;
    }
}
