namespace SelvaVan.Core.Constants
{
    /// <summary>
    /// Format strings shared by amount displays.
    /// </summary>
    public static class Format
    {
        public const string Currency = "C";
    }

    /// <summary>
    /// Keys (English texts) of the logout dialog.
    /// </summary>
    public static class LocalStrings
    {
        public const string Logout = "Log Out";
        public const string LogoutDescription = "Logging out will erase all \ninformation from this device. \nTap Log Out to continue.";
        public const string Cancel = "Cancel";
    }

    public static class Server
    {
        /// <summary>
        /// Names of the links the server sends (the upper-case keys of the links response).
        /// </summary>
        public static class Links
        {
            public const string FeeScheduleLink = "ATMFEESCHEDULE";
            public const string AccountAgreementLink = "ATMACCOUNTAGREEMENT";
        }
    }

    /// <summary>
    /// Help section keys of account pages.
    /// </summary>
    public static class AccountPages
    {
        public const string LostOrStolenCard = HelpSectionKeys.CardManagement;
    }

    public static class CardTypes
    {
        public const Models.API.CardManagement.CardInfoType Debit = Models.API.CardManagement.CardInfoType.Debit;
        public const Models.API.CardManagement.CardInfoType Credit = Models.API.CardManagement.CardInfoType.Credit;
    }

    public static class Help
    {
        public const string PlanTravel = HelpSectionKeys.TravelNotification;

        public static class Keys
        {
            public const string Transfers = HelpSectionKeys.Transfers;
        }

        public static class Transfer
        {
            public const string ScheduledTransfers = HelpSectionKeys.Transfers;
        }
    }

    public static class Aldevo
    {
        public const string PhoneNumber = HardcodedAPIValues.CustomerServicePhoneNumber;
        /// <summary>
        /// Days ahead a travel notification may start when the server sends no limit (about 13.6 months).
        /// </summary>
        public const int MaximumNumberOfDatesForwardTravelNotificationsReachOut = 414;
    }

    /// <summary>
    /// Preference keys of the balance preview opt-in.
    /// </summary>
    public static class Settings
    {
        public const string ACCOUNT_BALANCE_PREVIEW_ENABLED = SettingsKeys.BalancePreviewEnabled;
        public const string BLOCK_BALANCE_PREVIEW = "com.aldevo.banking.mobile.BlockBalancePreview";
    }

    /// <summary>
    /// Keys of the edit email screen (its callers pass nameof(member)).
    /// </summary>
    public static class EmailTypes
    {
        public const string EditEmailAddressHeader = "Edit Email Address";
        public const string CompleteButton = "Update";
        public const string EditEmailAddressVM = "EditEmailAddress";
        public const string EnterNickname = "Enter your email address";
        public const string PrimaryEmail = "Primary Email";
        public const string TypeInEmail = "Type in your new email address.";
    }

    /// <summary>
    /// Keys of the edit phone number screen (its callers pass nameof(member)).
    /// </summary>
    public static class PhoneTypes
    {
        public const string EditPhoneNumberHeader = "Edit Phone Number";
        public const string CompleteButton = "Update";
        public const string EditPhoneVM = "EditPhoneNumber";
        public const string EnterPhoneNumber = "Enter your phone number";
        public const string NewPhoneNumber = "New Phone Number";
    }
}
