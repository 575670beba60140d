/*
 * Holds login security limits, plus string keys that all share one reverse-domain prefix.
 */
namespace SelvaVan.Core.Constants
{
    public static class SecurityKeys
    {
        /// <summary>
        /// An int, not a key: three tries.
        /// </summary>
        public const int MaxTries = 3;

        public const string AuthenticationMode = "com.aldevo.banking.mobile.AuthenticationMode";
        /// <summary>
        /// AuthModeSecQuestions and AuthModeOTP are the two mode texts defined beside the
        /// AuthenticationMode key.
        /// </summary>
        public const string AuthModeSecQuestions = "SECQUESTIONS";
        public const string AuthModeOTP = "OTP";

        /// <summary>
        /// An int giving a code length of six characters.
        /// </summary>
        public const int AuthCodeLength = 6;

        public const string LoginToken = "com.aldevo.banking.mobile.LoginToken";
        public const string Username = "com.aldevo.banking.mobile.Username";
        public const string Guid = "com.aldevo.banking.mobile.Guid";
        public const string FingerprintTemporarilyDisabled = "com.aldevo.banking.mobile.FingerprintTemporarilyDisabled";
        public const string NumberOfPinAttemptsRemaining = "com.aldevo.banking.mobile.NumberOfPinAttemptsRemaining";
        public const string TokensExpired = "com.aldevo.banking.mobile.TokensExpired";
    }
}
