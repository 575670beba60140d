/*
 * Shared constants for the app: a time zone, server message codes and groups of them, separators
 * for phone numbers and labels, and localized UI labels. Each static readonly label is filled by
 * StringServices.LocalizedString when its class is first touched, so it keeps the text of the
 * language in effect at that moment. Const values are copied into calling code at compile time.
 * The code arrays let callers test a message code for a category, such as lockout, unavailable
 * card or memo-post mode, with one membership check.
 */
using System;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.Constants
{
    public static class TimeZones
    {
        public const string ChicagoTimeZoneName = "America/Chicago";
        /// <summary>
        /// Resolved once, on first use of TimeZones. FindSystemTimeZoneById throws if the host has
        /// no zone with this IANA id, and that failure then surfaces as a
        /// TypeInitializationException on every access to the class.
        /// </summary>
        public static readonly TimeZoneInfo ChicagoTimeZone = TimeZoneInfo.FindSystemTimeZoneById(ChicagoTimeZoneName);
    }

    public static class MessageCodes
    {
        public const string CurrentMaintenanceMessageCode = "SERVERMAINT";
        public const string InvalidRequestMessageCode = "InvalidRequest";
        public const string InvalidAccessMessageCode = "InvalidAccess";
        public const string MaintenanceMessageCode = "mobileMaintenanceMessage";
        public const string ChallengeQuestionAttemptsExceeded = "mfaExceedsAttemptMsgMobile";
        public const string BillPayNotAvailable = "bpMsg0035";
        public const string BillPayNoAccountMessage = "bpNoAccountMsg";
        public const string BillPayAccountRestrictions = "bpMsg0001";
        public const string BillPayNotEnrolled = "bpNotEnrolled";
        public const string DepositNotEligible = "DepositNotEligible";
        public const string InvalidCardNumber = "CMInvalidCard";
        public const string InvalidCardLastAttempt = "CMInvalidCardLastAttempt";
        public const string ActivateFeatureLock = "CMActivateFeatureLock";
        public const string CardFeatureNotAvailable = "cardmgmtFeatureNotAvailable";
        public const string MemoPostMode = "DCMemoPostMessage";
        public const string MemoPostModeLostStolen = "DCMemoPostLostStolen";
        public const string ESignAlreadyAccepted = "eSignAccepted";
        /// <summary>
        /// Unlike the other entries, this value is a full HTML message with a line-break tag and a
        /// link rather than a short key. A membership test against AccountLockoutCodes therefore
        /// matches it only when the whole text is identical.
        /// </summary>
        public const string AccountLockedCode = "Your account has been locked because of too many unsuccessful attempts to answer your security questions. <br/>Please <a href='https://www.memberbank.example/onlinebanking//ForgotPassword/Default.aspx'>reset your access using our full site.</a>";
        public const string PrimaryAddressChanged = "DCMsg0039";
        public const string AccountRestrictions = "DCMsg0022";
        public const string SSNLockoutCode = "CMInvalidSSNLockOutSsnMsg";
        public const string LoginAccountLockedPwd = "LoginAccountLockedPwd";
        public const string LoginAccountLockedOtp = "LoginAccountLockedOtp";
        public const string LoginAccountLockedSecQue = "LoginAccountLockedSecQue";
        public const string MobileEmailOtpSentInsteadText = "MobileEmailOtpSentInsteadText";
        public const string MobileOtpNotSentEmailUnverified = "MobileOtpNotSentEmailUnverified";

        /// <summary>
        /// Six values grouped as lockout conditions, so one membership test covers them all;
        /// readonly fixes only the field, not the array's entries.
        /// </summary>
        public static readonly string[] AccountLockoutCodes =
        {
            LoginAccountLockedPwd,
            LoginAccountLockedOtp,
            ActivateFeatureLock,
            AccountLockedCode,
            SSNLockoutCode,
            LoginAccountLockedSecQue
        };

        /// <summary>
        /// Both entries also appear in MemoPostModeCodes, so a code found here is found there too,
        /// and the order in which callers test the two arrays decides which case handles it.
        /// </summary>
        public static readonly string[] CardUnavailableCodes =
        {
            InvalidCardNumber,
            CardFeatureNotAvailable
        };

        /// <summary>
        /// Four codes: the two memo-post messages plus both card-unavailable codes.
        /// </summary>
        public static readonly string[] MemoPostModeCodes =
        {
            MemoPostMode,
            MemoPostModeLostStolen,
            InvalidCardNumber,
            CardFeatureNotAvailable,
        };
    }

    public static class FormStrings
    {
        public static readonly string NoSpecialCharacters = StringServices.LocalizedString("NoSpecialCharactersAllowed");
        public static readonly string Optional = StringServices.LocalizedString("optional");
        public static readonly string PluralCharactersRemainingHintText = StringServices.LocalizedString("hintTextCharactersRemaining");
        public static readonly string SingularCharactersRemainingHintText = StringServices.LocalizedString("hintTextCharacterRemaining");
        /// <summary>
        /// Composite format joining two values with one space; for example
        /// string.Format(HintMessageFormat, 3, PluralCharactersRemainingHintText) gives "3 "
        /// followed by the localized hint text.
        /// </summary>
        public const string HintMessageFormat = "{0} {1}";
        // Characters stripped from a formatted payee phone number such as "(555) 123-4567" before it is sent.
        public const string PhoneNumberParenthesesLeft = "(";
        /// <summary>
        /// Carries the trailing space, so removing "(" and then this from "(555) 123-4567" leaves
        /// "555123-4567", and removing "-" then gives "5551234567".
        /// </summary>
        public const string PhoneNumberParenthesesRight = ") ";
        public const string PhoneNumberOpenParentheses = "(";
        public const string PhoneNumberClosedParentheses = ")";
        public const string PhoneNumberHyphen = "-";
        public const string NewLine = "\n";
    }

    public static class AccountStrings
    {
        public static readonly string ClosedPlaceholder = StringServices.LocalizedString("Closed");
        public static readonly string AccountClosedPlaceholder = StringServices.LocalizedString("AccountClosed");
        // Separators between a label and the amount that follows it.
        public const string Space = " ";
        /// <summary>
        /// Warning and Sign hold the same ": " text; a label joined with either before an amount
        /// reads "Label: " followed by the amount.
        /// </summary>
        public const string Warning = ": ";
        public const string Sign = ": ";
    }

    public static class CommonKeys
    {
        public const string FetchingAldevoAddressRouting = "Fetching routing number...";
        public const string FetchingAldevoAddress = "Fetching address...";
    }

    public static class ExternalLinks
    {
        /// <summary>
        /// A const can only alias another compile-time constant, so HelpSectionKeys.Transactions is
        /// itself a const string whose value is copied here at compile time.
        /// </summary>
        public const string CardInquiryFAQ = HelpSectionKeys.Transactions;
    }

    public static class AccountDetailKeys
    {
        public static readonly string AccountClosedDate = StringServices.LocalizedString("accountclosed");
    }

    public static class MfaStrings
    {
        public static readonly string MfaAuthenticationCodeHeader = StringServices.LocalizedString("Authentication.Code.Header");
        public static readonly string MfaAuthenticationCodeMessage = StringServices.LocalizedString("Authentication.Code.Message");
        public static readonly string MfaSmsNotSentHeader = StringServices.LocalizedString("MFA.SMS.NotSent.Header");
        public static readonly string MfaFailedSmsEmailHeader = StringServices.LocalizedString("MFA.Failed.Sms.Email.Header");
        public static readonly string MfaFailedSmsEmailMessage = StringServices.LocalizedString("MFA.Failed.Sms.Email.Message");
    }

    public static class PaymentStrings
    {
        public static readonly string PaymentDeletedString = StringServices.LocalizedString("paymentDeleted");
    }

    public static class LoanAccountDetailKeys
    {
        public static readonly string AccountName = StringServices.LocalizedString("AccountName");
        public static readonly string AccountNumber = StringServices.LocalizedString("AccountNumber");
        public static readonly string AccountCurrentBalance = StringServices.LocalizedString("currentbalance");
        public static readonly string AccountAvailableBalance = StringServices.LocalizedString("availablebalance");
        public static readonly string AccountPrimaryAccountHolder = StringServices.LocalizedString("primaryaccountholder");
        public static readonly string AccountJointOwners = StringServices.LocalizedString("jointowners");
        public static readonly string AccountType = StringServices.LocalizedString("accounttype");
        public static readonly string AccountDateOpened = StringServices.LocalizedString("dateopened");
        public static readonly string AccountDateOriginalBalance = StringServices.LocalizedString("dateoriginalbalance");
        public static readonly string AccountCreditLimit = StringServices.LocalizedString("creditlimit");
        public static readonly string AccountNextPaymentDueDate = StringServices.LocalizedString("dueDate");
        public static readonly string AccountLastPaymentDate = StringServices.LocalizedString("LastPaymentDate");
        public static readonly string AccountPayoffAmount = StringServices.LocalizedString("PayoffAmount");
        public static readonly string AccountInterestRate = StringServices.LocalizedString("InterestRate");
        public static readonly string AccountInterestYTD = StringServices.LocalizedString("InterestYTD");
        public static readonly string AccountInterestPreviousYTD = StringServices.LocalizedString("InterestPreviousYTD");
        public static readonly string AccountAldevoAddressPhoneNumber = StringServices.LocalizedString("TelephoneMember");
        public static readonly string DrawPeriodCountdown = StringServices.LocalizedString("drawPeriodCountdown");
        public static readonly string CreditLimitExpirationDate = StringServices.LocalizedString("CreditLimitExpirationDate");
        public static readonly string Payment = StringServices.LocalizedString("payment");
        public static readonly string MaturityAlert = StringServices.LocalizedString("MaturityAlert");
    }
}
