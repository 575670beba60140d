namespace SelvaVan.Core.Constants
{
    /// <summary>
    /// Localization keys. A key is the English interface text itself; StringServices.LocalizedString
    /// (or the string extension LocalizedString()) turns it into the text of the current language.
    /// </summary>
    public static class Strings
    {
        public const string OK = "OK";
        public const string CALL = "Call";
        public const string CANCEL = "Cancel";
        public const string ACCOUNT_NUMBER = "Account Number: ";
        public const string CURRENCY_FORMAT = "C";
        public const string Review = "Review";
        public const string Global_Not_Now = "Not Now";
        public const string Global_Call_Now = "Call Now";
        public const string Global_No_Transactions = "No Transactions";
        public const string Global_Contact_SupportLinked = "Questions about this account? Contact Member Services.";
        public const string Global_Pending = "Pending";
        public const string Fraud_Report_Fraud_Title = "Report Fraud";
        public const string Fraud_Report_ReportConfirmation = "Call us now to report the fraud on your card.";

        // Balance preview
        public const string Pages_BalancePreview_Title = "Balance Preview";
        public const string BalancePreview_NearbyATMs = "Nearby ATMs";
        public const string Pages_BalancePreview_LoginButtonText = "Log In";
        public const string Pages_BalancePreview_ViewATMsButtonText = "View ATMs Near You";
        public const string Pages_BalancePreview_LoadAccountsErrorTitle = "Unable To Load";
        public const string Pages_BalancePreview_LoadAccountsErrorMessage = "We were unable to load your information. If the problem continues contact us.";

        // Login
        public const string StringLoginExpiredTitle = "Session Timed Out";
        public const string StringLoginExpiredMessage = "You will be asked to log in again.";

        // Transfers
        public const string TransferNicknameAndType_Title = "Type of Account";
        public const string TransferAccount_ChooseType = "Select the type of transfer account to add.";

        // Bill pay
        public const string ExternalBillPayTitle = "Bill Pay";
        public const string ExternalBillPayLandingHeader = "Pay Your Bills";
        public const string ExternalBillPayLandingSubHeader = "Pay your bills quickly and easily.";
        public const string ManagePayeesTitle = "Bill Pay";
        public const string PayBillTitle = "Pay a Bill";
        public const string ManagePayeesSubHeader = "Pay a bill or manage your payees and payments.";
        public const string ManagePayees = "Manage Payees";
        public const string PendingPayments = "Pending Payments";
        public const string PaymentHistory = "Payment History";
        public const string AddPayeeTitle = "Add a Payee";
        public const string AddFirstPayeeSubHeader = "Add your first payee to start paying bills.";
        public const string CallCustomerCare = "Call Member Services";
        public const string MakePaymentByPhoneDialogMessage = "To make a payment by phone, call {0}.";

        // Secure message body
        public const string SubheaderText = "Contact Aldevo Support with questions or concerns. A representative will respond within 1 to 2 business days.";
        public const string HeaderText = "Body";
        public const string SendButtonText = "Send";
        public const string PlaceholderText = "Message";
        public const string SuccessMessageText = "Your message has been sent.";
        public const string SuccessScreenName = AnalyticsKeys.MessageCenterMessageSuccessScreenName;

        // Card management
        public const string Choose_A_Cardholder = "Choose a Cardholder";
        public const string Cardholder = "Cardholder";
        public const string Choose_The_Cardholder_Who_Will_Receive_This_Card = "Choose the cardholder who will receive this card.";
        public const string For_Help_With_This_Screen = " - for help with this screen";
        public const string Key_NA = "N/A";
        public const string Key_Activate = "Activate Card";
        public const string ATM_REBATE_TITLE = "ATM Rebate";
        public const string ATM_REBATE_UNAVAILABLE_TITLE = "ATM Rebate Unavailable";
        public const string ATM_REBATE_SUBHEADER_1 = "You have ";
        public const string ATM_REBATE_SUBHEADER_2 = " of your ";
        public const string ATM_REBATE_SUBHEADER_3 = " monthly ATM rebate available.";
        public const string UNABLE_TO_SERVICE = "We are unable to service your request at this time. Please try again later.";
        public const string REPORT_FRAUD_MESSAGE = "Report Fraud";
        public const string REPORT_FRAUD_DESC = "If you believe any of the posted transactions were fraudulent, please call us now at {0}.";
        public const string REPORT_LOST_OR_STOLEN_CARD_MESSAGE = "Report Lost or Stolen";
        public const string REPORT_STOLEN_DESC = "To report your card lost or stolen, please call us now at {0}.";

        // General errors
        public const string GeneralErrorProblemTitle = "Error";
        public const string InvalidCharMessageContentError = "The following characters are not allowed: ";
    }

    /// <summary>
    /// Localization keys (English texts) used by login, transfer and dialog screens.
    /// </summary>
    public static class StringConstants
    {
        public const string RequestPermissionTitle = "Camera Access";
        public const string RequestPermissionDescription = "To deposit a check, we’ll need access to your camera and photo library.";
        public const string RequestPermissionPositiveButtonName = "Allow Camera Access";
        public const string RequestPermissionNegativeButton = "No, Thanks";
        public const string Login_Cannot_Complete = "Unable to Complete Login";
        public const string Login_Invalid_Answer = "Incorrect Answer";
        public const string SecurityQuestionSkip = "Skip";
        public const string ChallengeQuestion_NextButton = "Next";
        public const string AddAccountMembershipAccountNumberTitle = "Membership Account Number";
        public const string AddAccountMembershipAccountNumberSubtitle = "Enter the Membership Account Number of the account to be transferred to.";
        public const string AddAccountMembershipAccountNumberPrompt = "Membership Account Number";
        public const string Member_Account_Number = "Membership Number";
        public const string Your_Membership_Number_ = "Your membership number is ";
        public const string Got_it__exclaimation = "Got it!";
    }

    /// <summary>
    /// Localization keys (English texts) of the PIN screens.
    /// </summary>
    public static class StringConstant
    {
        public const string ConfirmLeavePINScreenTitle = "Leave PIN Setup?";
        public const string ConfirmLeavePINScreenMessage = "Your PIN has not been saved. Are you sure you want to leave?";
        public const string AlertErrorMessageTitle = "Device Error";
        public const string SecurityManagerError = "There was an error saving your login information, please reboot your device and try again.";
        public const string PINConfirmHeader = "Confirm New Pin";
        public const string PINConfirmMessage = "Re-enter your new 6 digit PIN.";
    }

    /// <summary>
    /// Localization keys (English texts) of the More, settings and card replacement screens.
    /// </summary>
    public static class StringResources
    {
        public const string More_Settings = "More";
        public const string More_Settings_Refer = "Refer a Friend";
        public const string More_Settings_Legal = "Legal";
        public const string More_Settings_Accessibility = "Accessibility";
        public const string More_Settings_CardManagement = "Card Management";
        public const string More_Settings_Profile = "Profile";
        public const string More_Settings_AppLogin = "App & Login Settings";
        public const string More_Settings_Help = "Help";
        public const string More_Settings_Logout = "Log Out";
        public const string MoreLogout = "Log Out";
        public const string Version = "Version {0}";
        public const string Percentage = "{0}%";
        public const string Back = "Back";
        public const string Help_CardManagement_ReplaceCard_ChooseOne = HelpSectionKeys.CardManagement;
        public const string CardManagement_ChooseCardReplace = "Select which card you'd like to replace.";
        public const string CardManagement_ChooseFirstCardToReplace_Header = "Replace Card";
        public const string CardManagement_ChooseFirstCardToReplace_Title = "Replace a Card";
        public const string SomethingWentWrongTryAgain = "We were unable to load your information. If the problem continues contact us.";
    }

    /// <summary>
    /// Localization keys (English texts) of the payee address screen.
    /// </summary>
    public static class ResourceStrings
    {
        public const string Title_AddNewPayee = "Add New Payee";
        public const string Header_EnterPayeeAddress = "Payee Address";
        public const string Subheader_EnterPayeeAddress = "Enter the payee's address.";
        public const string Hint_StreetAddress = "Street Address";
        public const string Hint_StreetAddress2 = "Street Address 2";
        public const string Hint_City = "City";
        public const string Hint_State = "State";
        public const string Hint_ZipCode = "Zip Code";
    }

    /// <summary>
    /// Localization keys (English texts) of transfer screens.
    /// </summary>
    public static class StringTable
    {
        public const string Empty = "";
        public const string EnterBankRouting = "Enter the routing or transit number.";
    }

    /// <summary>
    /// Help keys of screens that have no section of their own in HelpSectionKeys.
    /// </summary>
    public static class HelpKeys
    {
        public const string ManagePayees = HelpSectionKeys.BillPay;
        public const string Bill_Pay_Payment_Type = HelpSectionKeys.BillPay;
        public const string DepositReview = HelpSectionKeys.MobileDeposit;
        public const string MessageBody = HelpSectionKeys.GeneralQuestions;

        public static class BillPayKeys
        {
            public const string AddPayeeKey = HelpSectionKeys.BillPay;
        }

        public static class Deposit
        {
            public const string Landing = HelpSectionKeys.MobileDeposit;
        }
    }

    /// <summary>
    /// Keys of values kept in the settings and secure storage.
    /// </summary>
    public static class StorageKeys
    {
        public const string DeviceEnrolledForFingerprint = "com.aldevo.banking.mobile.DeviceEnrolledForFingerprint";
        public const string ESignStatus = "com.aldevo.banking.mobile.ESignStatus";
        public const string ESignHttpResponse = "com.aldevo.banking.mobile.ESignHttpResponse";
        public const string IS_PIN_ON = SettingsKeys.PinEnabled;
        public const string IS_TOUCH_ON = SettingsKeys.FingerprintEnabled;
    }

    /// <summary>
    /// Help keys of the bill pay review and memo screens.
    /// </summary>
    public static class HelpReview
    {
        public const string BillPayReview = HelpSectionKeys.BillPay;
    }

    public static class HelpStrings
    {
        public const string PAYMENT_MEMO = HelpSectionKeys.BillPay;
    }

    /// <summary>
    /// Help keys of the transfer history screens.
    /// </summary>
    public static class ViewModelNameConstants
    {
        public const string TransfersHistoryFilters = HelpSectionKeys.Transfers;
    }

    public static class Key
    {
        public const string help_transactions_transfer_detail = HelpSectionKeys.Transfers;
    }

    /// <summary>
    /// Analytics category, action, screen name and content grouping of a submitted bill payment.
    /// </summary>
    public static class Events
    {
        public const string Button = "Button Clicked";
    }

    public static class Pages
    {
        public const string ReviewPaymentReceived = AnalyticsKeys.BillPayAction;
        public const string PaySubmitSuccess = AnalyticsKeys.BillPaySuccessScreenName;
    }

    /// <summary>
    /// Localization keys (English texts) of the bill pay "pay from" screen, and the format of its balances.
    /// </summary>
    public static class AccountsFrom
    {
        public const string TransferFrom = "Pay From";
        public const string SelectTransferAccount = "Select a payment account below.";
        public const string AvailableAccounts = "Available Accounts";
    }

    public static class FormatString
    {
        public const string Decimal = Format.Currency;
    }

    /// <summary>
    /// Type of the server message that is shown to the user as a toast (e.g. "payment deleted").
    /// </summary>
    public static class ResponseMessage
    {
        public const Models.API.MessageType ToastMessageType = Models.API.MessageType.Information;
    }

    /// <summary>
    /// Localization keys (English texts) of the edit payee address screen.
    /// </summary>
    public static class PlaceholderStrings
    {
        public const string Address1 = "Address 1";
        public const string Optional = "Optional";
        public const string City = "City";
        public const string State = "State";
        public const string ZipCode = "Zip Code";
    }

    public static class HeaderStrings
    {
        public const string AddPayeePageTitleAddInfo = "Edit Address";
    }

    public static class CompleteSignupStrings
    {
        public const string AllFieldsAreRequired = "All fields are required.";
    }

    public static class StringKeys
    {
        public static class ButtonTitles
        {
            public const string update = "Update";
        }
    }

    public static class RegexStrings
    {
        /// <summary>
        /// A five-digit ZIP code, optionally followed by a hyphen and four more digits ("12345", "12345-6789").
        /// </summary>
        public const string ZipCodeExtended = @"^\d{5}(-\d{4})?$";
    }

    /// <summary>
    /// Localization key (English text) of the alert shown when adding a payee fails.
    /// </summary>
    public static class Ids
    {
        public static class AlertWithMessage
        {
            public const string Problem = "Submission Error";
        }
    }

    public static class FormConstants
    {
        /// <summary>
        /// Longest payee nickname, as on the edit nickname screen.
        /// </summary>
        public const int CharacterLimit = 25;
    }

    /// <summary>
    /// Localization keys (English texts) of the transfer account type screen.
    /// </summary>
    public static class Values
    {
        public const string Checking_AccountTypeOption = "Checking";
        public const string Savings_AccountTypeOption = "Savings";
        public const string Membership_AccountTypeOption = "Aldevo Member";
        public const string TransferAccountNickname_TransferTypeSubheader = "Add an external bank account or an Aldevo member to quickly transfer funds.";
    }

    /// <summary>
    /// Texts of the transfer member last name screen, localized once at first use like FormStrings.
    /// </summary>
    public static class Bootstrap
    {
        public static class Strings
        {
            public static class Transfer
            {
                public static readonly string MemberLastName = Services.StringServices.LocalizedString("Last Name");
                public static readonly string WhyDoWeNeed = Services.StringServices.LocalizedString("Enter the last name of the Aldevo member to transfer to.");
                public static readonly string YourLastName = Services.StringServices.LocalizedString("Last Name");
            }
        }
    }

    /// <summary>
    /// Localization key (English text) of the transfer history filters title.
    /// </summary>
    public static class MvxMessageConstants
    {
        public const string res_screen_filter_transfer_history_title = "Search Transfers";
    }
}
