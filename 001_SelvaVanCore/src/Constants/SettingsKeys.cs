/*
 * Holds string keys for saved app settings, all sharing one reverse-domain prefix, plus one
 * numeric limit.
 */
namespace SelvaVan.Core.Constants
{
    public static class SettingsKeys
    {
        public const string NotFirstLaunch = "com.aldevo.banking.mobile.NotFirstLaunch";

        //System settings keys
        public const string PinEnabled = "com.aldevo.banking.mobile.PinSetup";
        public const string FingerprintEnabled = "com.aldevo.banking.mobile.FingerprintSetup";
        public const string BalancePreviewEnabled = "com.aldevo.banking.mobile.BalancePreviewEnabled";
        public const string AggregateBalanceEnabled = "com.aldevo.banking.mobile.AggregateBalanceEnabled";
        public const string IsFirstLogin = "com.aldevo.banking.mobile.IsFirstLogin";
        public const string DatePromptedForFeedback = "com.aldevo.banking.mobile.DatePromptedForFeedback";
        public const string DateLastLogin = "com.aldevo.banking.mobile.DateLastLogin";
        public const string TwoStepVerification = "com.aldevo.banking.mobile.TwoStepVerification";
        public const string IsRemberLogin = "com.aldevo.banking.mobile.IsRemberLogin";
        public const string LastShutdown = "com.aldevo.banking.mobile.LastShutdown";
        /// <summary>
        /// The only int in the class: 45 days. It is a limit, not a key.
        /// </summary>
        public const int DaysInactiveLimit = 45;
    }
}
