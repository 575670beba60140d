/*
 * Holds the fixed texts sent with analytics events: tracking IDs, event categories, content
 * groups, screen names, action and label texts, and login-status values. Every member is a
 * compile-time string constant, so the class holds no state and needs no set-up, and callers read
 * the values directly. C# copies const values into each assembly that uses them, so a changed text
 * only reaches another assembly once that assembly is rebuilt. Many texts repeat across groups.
 * For example, "Dashboard" is the category, the grouping and the screen name. Each is a separate
 * constant, so editing one leaves its twins as they were.
 */
namespace SelvaVan.Core.Constants
{
    public static class AnalyticsKeys
    {
        //Tracking IDs
        public const string DevTrackingID = "YOUR_DEV_TRACKING_ID";
        /// <summary>
        /// Paired with DevTrackingID above. Nothing in this class picks between the two, so the
        /// code that sends events decides which ID a build reports to.
        /// </summary>
        public const string ProdTrackingID = "YOUR_PROD_TRACKING_ID";

        //Main Tabs
        public const string LoginCategory = "Log In";
        /// <summary>
        /// Category values keep spaces and capitals exactly as written. The constant name and its
        /// text do not always match, so look values up by the text, not the name.
        /// </summary>
        public const string EnableCategory = "Enable";
        /// <summary>
        /// The category text is plural, "Errors", while ErrorGrouping below is singular, "Error".
        /// The two are different strings and cannot stand in for each other.
        /// </summary>
        public const string ErrorCategory = "Errors";
        public const string PermissionsCategory = "Permissions";
        public const string ATMCategory = "ATM Finder";
        public const string DashboardCategory = "Dashboard";
        public const string AccountCategory = "Account";
        public const string TransactionsCategory = "Transactions"; //Transaction List
        public const string CardServicesCategory = "Card Services";
        public const string TravelNotificationsCategory = "Travel Notifications";
        public const string MyInfoCategory = "My Info";
        public const string SecureMessageCategory = "Secure Message";
        public const string HelpCategory = "Help";
        public const string AlertCategory = "Alert";
        public const string CallCategory = "Call";
		/// <summary>
		/// Same text as TransferContentGrouping. They are two constants, so changing one does not
		/// change the other.
		/// </summary>
		public const string TransferCategory = "Transfer";
		/// <summary>
		/// Same text as ReportGrouping and ReportLostOrStolenAction. All three must be edited
		/// together if they are to stay equal.
		/// </summary>
		public const string ReportLostStolenCategory = "Report Lost or Stolen";
        /// <summary>
        /// Holds "Resign Esign", the same text as ESignScreenName. ESignGrouping, by contrast, is
        /// just "Esign".
        /// </summary>
        public const string ESignCategory = "Resign Esign";

        //Groups
        public const string LoginContentGrouping = "Login";
        /// <summary>
        /// Same text as BalancePreviewScreenName.
        /// </summary>
        public const string BalancePreviewContentGrouping = "Balance Preview";
        public const string OtherContentGrouping = "Other";
        public const string BillPayContentGrouping = "Bill Pay";
        /// <summary>
        /// Same text as TransferCategory above.
        /// </summary>
        public const string TransferContentGrouping = "Transfer";
        public const string SettingsContentGrouping = "Settings";
        public const string MessageCenterContentGrouping = "Message Center";
        /// <summary>
        /// Same text as HelpScreenName, "Help Center", even though the constant name says only
        /// Help.
        /// </summary>
        public const string HelpContentGrouping = "Help Center";
        /// <summary>
        /// Same text as MaintenanceScreenName.
        /// </summary>
        public const string MaintenanceContentGrouping = "Under Maintenance";
        public const string DepositContentGrouping = "Deposit";
        public const string WebViewGrouping = "Web View";
        /// <summary>
        /// Third constant holding "Dashboard", alongside DashboardCategory and DashboardScreenName.
        /// </summary>
        public const string DashboardGrouping = "Dashboard";
        /// <summary>
        /// Same text as TravelNotificationsCategory and TravelNotificationsAction.
        /// </summary>
        public const string TravelNotificationsGrouping = "Travel Notifications";
        public const string ReplaceCardGrouping = "Replace Card";
        public const string ReportGrouping = "Report Lost or Stolen";
        /// <summary>
        /// Same text as ActivateCardAction, "Activate Card".
        /// </summary>
        public const string ActivateGrouping = "Activate Card";
        /// <summary>
        /// Singular "Error", unlike ErrorCategory's "Errors".
        /// </summary>
        public const string ErrorGrouping = "Error";
        public const string NewCardGrouping = "New Card";
        /// <summary>
        /// Holds "Esign", while ESignCategory and ESignScreenName both hold "Resign Esign".
        /// </summary>
        public const string ESignGrouping = "Esign";
        /// <summary>
        /// The grouping says "Inquire Transaction". The matching screen names use "Inquire About
        /// Transaction" and "Inquire Transaction - Success", so the three texts are all distinct.
        /// </summary>
        public const string InquireTransactionGrouping = "Inquire Transaction";

        //Screen Names
        public const string DashboardScreenName = "Dashboard";
        /// <summary>
        /// Starts with a space, so it reads correctly only when appended to another text. For
        /// example, "Checking" + this value gives "Checking Overview". Used alone, the text would
        /// begin with a blank.
        /// </summary>
        public const string AccountOverviewScreenName = " Overview";
        /// <summary>
        /// Same leading-space form as the overview name. For example, "Savings" + this value gives
        /// "Savings Transaction Detail".
        /// </summary>
        public const string AccountTransactionDetailScreenName = " Transaction Detail";
        /// <summary>
        /// Also begins with a space, for appending after another text in the same way.
        /// </summary>
        public const string AccountInformationScreenName = " Account Info";
        /// <summary>
        /// No leading space, unlike the three entries above, so this text stands on its own.
        /// </summary>
        public const string AccountUpdateFiltersScreenName = "Update Filters";
        public const string AccountEditNicknameScreenName = "Edit Account Nickname";
        public const string AccountInquireTransactionScreenName = "Inquire About Transaction";
        public const string AccountInquireTransactionSuccessScreenName = "Inquire Transaction - Success";
        /// <summary>
        /// Same text as ReportFraudAction.
        /// </summary>
        public const string AccountReportFraudScreenName = "Report Fraud";

        public const string ATMMapScreenName = "ATM Map View";
        public const string ATMListScreenName = "ATM List View";
        public const string ATMDetailScreenName = "ATM Location Detail";
        /// <summary>
        /// Sits among the ATM screen names but has no ScreenName suffix. Its text is "Nearby ATM
        /// Swipe".
        /// </summary>
        public const string ATMNearbySwipe = "Nearby ATM Swipe";

        public const string LoginScreenName = "Login Screen";
        public const string LoginPinScreenName = "Login Pin";
        /// <summary>
        /// Like ATMNearbySwipe, it has no ScreenName suffix, though it sits with the login screens.
        /// </summary>
        public const string LoginFingerprint = "Login Fingerprint";
        public const string ConfirmPinScreenName = "Confirm Pin";
        public const string CreatePinScreenName = "Create Pin";
        /// <summary>
        /// Same text as EnablePinAction.
        /// </summary>
        public const string EnablePinScreenName = "Enable Pin";
        public const string SecurityQuestionScreenName = "Security Question";
        /// <summary>
        /// The screen says "Enable Touch ID", but the matching EnableTouchAction is only "Enable
        /// Touch", so the two texts differ.
        /// </summary>
        public const string EnableTouchIDScreenName = "Enable Touch ID";
        /// <summary>
        /// Same text as EnableBalancePreviewAction.
        /// </summary>
        public const string EnableBalancePreviewScreenName = "Enable Balance Preview";

        /// <summary>
        /// Every value from here through TransferIRAYearName starts with "Transfer - ".
        /// </summary>
        public const string TransferLandingName = "Transfer - Landing";
        public const string TransferManageAccountsName = "Transfer - Manage Accounts";
        public const string TransferScheduledTransfersName = "Transfer - Scheduled Transfers";
        public const string TransferFromName = "Transfer - From";
        /// <summary>
        /// The name says ToAccount, but the text is "Member Accounts". It is not the same as
        /// TransferToName, which is "Transfer - To".
        /// </summary>
        public const string TransferToAccountName = "Transfer - Member Accounts";
        public const string TransferToName = "Transfer - To";
        public const string TransferDateName = "Transfer - Date";
        public const string TransferAmountName = "Transfer - Amount";
        public const string TransferReviewTransferName = "Transfer - Review Transfer";
        public const string TransferUpdateScheduledName = "Transfer - Update Scheduled";
        public const string TransferMemoName = "Transfer - Memo";
        public const string TransferSuccessName = "Transfer - Success";
        public const string TransferAddAccountName = "Transfer - Add Account";
        public const string TransferAddRoutingNumberName = "Transfer - Add Routing Number";
        public const string TransferAddAccountNumberName = "Transfer - Add Account Number";
        public const string TransferReviewAccountName = "Transfer - Review Account";
        public const string TransferManageAccountName = "Transfer - Manage Account";
        public const string TransferConfirmDepositOneName = "Transfer - Confirm Deposit One";
        public const string TransferConfirmDepositTwoName = "Transfer - Confirm Deposit Two";
        public const string TransferAddAccountSuccessName = "Transfer - Add Account Success";
        public const string TransferMemberNumberName = "Transfer - Member Number";
        public const string TransferMemberLastNameName = "Transfer - Member Last Name";
        public const string TransferNicknameName = "Transfer - Nickname";
        public const string TransferExternalAccountDisclaimerName = "Transfer - External Disclaimer";
        public const string TransferIRAYearName = "Transfer - IRA Apply To Year";

        /// <summary>
        /// Every value from here through BillPayEnrollmentDisclaimer starts with "Bill Pay - ".
        /// That last entry has no ScreenName suffix.
        /// </summary>
        public const string BillPayLandingScreenName = "Bill Pay - Landing";
        public const string BillPayManagePayeesScreenName = "Bill Pay - Manage Payees";
        public const string BillPayManagePaymentsScreenName = "Bill Pay - Manage Payments";
        /// <summary>
        /// The name says ScheduledPayment, but the text is "Update Scheduled", the same wording as
        /// TransferUpdateScheduledName with a different prefix.
        /// </summary>
        public const string BillPayScheduledPaymentScreenName = "Bill Pay - Update Scheduled";
        public const string BillPayPayeeDetailsScreenName = "Bill Pay - Payee Detail";
        public const string BillPayPayeeHistoryScreenName = "Bill Pay - Payee History";
        public const string BillPayPayFromScreenName = "Bill Pay - From";
        public const string BillPayPayToScreenName = "Bill Pay - To";
        public const string BillPayDateScreenName = "Bill Pay - Date";
        public const string BillPayNumberPaymentsScreenName = "Bill Pay - Number Of Payments";
        public const string BillPayFrequencyScreenName = "Bill Pay - Frequency";
        public const string BillPayAmountScreenName = "Bill Pay - Amount";
        public const string BillPayReviewScreenName = "Bill Pay - Review Pay";
        public const string BillPayMemoScreenName = "Bill Pay - Memo";
        public const string BillPaySuccessScreenName = "Bill Pay - Bill Pay Success";
        public const string BillPayPayeeNameScreenName = "Bill Pay - Payee Name";
        public const string BillPayPayeeAddressScreenName = "Bill Pay - Payee Address";
        public const string BillPayPayeePhoneScreenName = "Bill Pay - Payee Phone";
        public const string BillPayAccountHolderNameScreenName = "Bill Pay - Account Holder Name";
        public const string BillPayAccountNumberScreenName = "Bill Pay - Account Number";
        public const string BillPayReviewPayeeScreenName = "Bill Pay - Review Payee";
        public const string BillPayPayeeSuccessScreenName = "Bill Pay - Payee Success";
        public const string BillPayEnrollmentDisclaimer = "Bill Pay - Enroll Disclaimer";

        /// <summary>
        /// Every value from here through DepositUpdateSettings starts with "Mobile Deposit - ".
        /// DepositSessionDisclaimer, DepositEnrollmentDisclaimer and DepositUpdateSettings have no
        /// ScreenName suffix.
        /// </summary>
        public const string DepositLandingScreenName = "Mobile Deposit - Landing";
        public const string DepositHistoryScreenName = "Mobile Deposit - History";
        public const string DepositAmountScreenName = "Mobile Deposit - Amount";
        public const string DepositToScreenName = "Mobile Deposit - Deposit To";
        public const string DepositFrontCameraScreenName = "Mobile Deposit - Front Camera";
        public const string DepositBackCameraScreenName = "Mobile Deposit - Back Camera";
        public const string DepositSessionDisclaimer = "Mobile Deposit - Disclaimer";
        public const string DepositEnrollmentDisclaimer = "Mobile Deposit - Enrollment Disclaimer";
        public const string DepositReviewScreenName = "Mobile Deposit - Review";
        public const string DepositSuccessScreenName = "Mobile Deposit - Success";
        public const string DepositMemoScreenName = "Mobile Deposit - Memo";
        public const string DepositRequestCameraScreenName = "Mobile Deposit - Allow Camera";
        public const string DepositUpdateSettings = "Mobile Deposit - Update Camera Settings";

        /// <summary>
        /// Same text as MessageCenterContentGrouping. The other entries in this block start with
        /// "Secure Message ".
        /// </summary>
        public const string MessageCenterScreenName = "Message Center";
        public const string MessageCenterMessageSuccessScreenName = "Secure Message Success";
        public const string MessageCenterMessageDetailScreenName = "Secure Message Detail";
        public const string MessageCenterMessageTopicScreenName = "Secure Message Topic";
        public const string MessageCenterMessageSubjectScreenName = "Secure Message Subject";
        public const string MessageCenterMessageTextScreenName = "Secure Message Text";

        /// <summary>
        /// Same text as HelpContentGrouping.
        /// </summary>
        public const string HelpScreenName = "Help Center";
        /// <summary>
        /// Ends with a separator, so a topic is appended after it. For example, "Help - " + "ATMs"
        /// gives "Help - ATMs".
        /// </summary>
        public const string HelpDetailScreenName = "Help - ";

        public const string MaintenanceScreenName = "Under Maintenance";
        public const string MaintenanceMessageMobilePlatform = "Maintenance Message Mobile";

        /// <summary>
        /// Same text as BalancePreviewContentGrouping.
        /// </summary>
        public const string BalancePreviewScreenName = "Balance Preview";
        public const string DisclaimerScreen = "Disclaimer";

        /// <summary>
        /// Same trailing-separator form as HelpDetailScreenName. For example, "Browser - " +
        /// "Rates" gives "Browser - Rates".
        /// </summary>
        public const string WebViewScreenName = "Browser - ";

        /// <summary>
        /// Same text as ESignCategory.
        /// </summary>
        public const string ESignScreenName = "Resign Esign";
        /// <summary>
        /// The name says Settings, but the text is "More", matching the More-prefixed constants
        /// below.
        /// </summary>
        public const string SettingsScreenName = "More";
        /// <summary>
        /// Same text as MyInfoCategory.
        /// </summary>
        public const string SettingsMyInfoScreenName = "My Info";
        public const string SettingsSecurityQuestionScreenName = "Settings - Security Question";
        public const string SettingsUpdateAddressScreenName = "Settings - Update Address";

        public const string MoreCardManagementScreenName = "Card Management";
        public const string MoreProfileScreenName = "Profile";
        public const string MoreAppLoginScreenName = "App and Login";
        public const string MoreATMRebateScreenName = "Your ATM Rebate";

        /// <summary>
        /// Every value from here through SuccessReplaceScreenName starts with "Replace - ".
        /// </summary>
        public const string ChooseCardToReplaceScreenName = "Replace - Choose Card";
        public const string LostOrStolenReplaceScreenName = "Replace - Reason";
        public const string LastFourSSNReplaceScreenName = "Replace - SSN";
        public const string ChooseMemberReplaceScreenName = "Replace - Choose Member";
        public const string DeliveryOptionReplaceScreenName = "Replace - Delivery Option";
        public const string AddFundsReplaceScreenName = "Replace - Transfer Funds";
        public const string ReviewReplaceScreenName = "Replace - Review";
        public const string SuccessReplaceScreenName = "Replace - Success";

        /// <summary>
        /// Every value from here through FraudReportScreenName starts with "Lost Stolen " followed
        /// by a space and no dash, unlike the Replace and Activate blocks.
        /// </summary>
        public const string ChooseCardToReportScreenName = "Lost Stolen Choose Card";
        public const string WarningReportScreenName = "Lost Stolen Warning";
        public const string WarningCCReportScreenName = "Lost Stolen Card Warning";
        public const string ReasonReportScreenName = "Lost Stolen Reason";
        public const string DeliveryOptionReportScreenName = "Lost Stolen Delivery Option";
        public const string AddFundsReportScreenName = "Lost Stolen Transfer Funds";
        public const string CardUnavailableReportScreenName = "Lost Stolen Card Unavailable";
        public const string ReviewReportScreenName = "Lost Stolen Review";
        public const string SuccessReportLostScreenName = "Lost Stolen Success";
        public const string PossibleFraudReportScreenName = "Lost Stolen Possible Fraud";
        public const string LocationReportScreenName = "Lost Stolen Location";
        /// <summary>
        /// The name says Country, but the text says "Region".
        /// </summary>
        public const string CountryReportScreenName = "Lost Stolen Region";
        public const string StateReportScreenName = "Lost Stolen State";
        public const string PINCompromisedReportScreenName = "Lost Stolen Pin Compromised";
        public const string FraudReportScreenName = "Lost Stolen Fraud";

        /// <summary>
        /// Every value from here through SetPINActivateScreenName starts with "Activate - ".
        /// </summary>
        public const string SecurityQuestionActivateScreenName = "Activate - Security Question";
        /// <summary>
        /// The matching error text is ActivateCardIncorrectAnswerError, "Activate Card Incorrect
        /// Answer", which is worded differently.
        /// </summary>
        public const string IncorrectAnswerActivateScreenName = "Activate - Incorrect Answer";
        public const string CardNumberActivateScreenName = "Activate - Card Number";
        /// <summary>
        /// The matching error text is ActivateCardInvalidNumberError.
        /// </summary>
        public const string InvalidCardNumberActivateScreenName = "Activate - Invalid Card Number";
        public const string SuccessActivateScreenName = "Activate - Success";
        public const string SetPINActivateScreenName = "Activate - Set PIN";

        /// <summary>
        /// Every value from here through NewCardReceivedScreenName starts with "New Card - ".
        /// </summary>
        public const string NewCardChooseAccountScreenName = "New Card - Choose Account";
        public const string NewCardChooseMemberScreenName = "New Card - Choose Member";
        public const string NewCardDeliveryOptionScreenName = "New Card - Delivery Option";
        public const string NewCardTransferFundsScreenName = "New Card - Transfer Funds";
        public const string NewCardATMDisclaimerScreenName = "New Card - ATM Disclaimer";
        public const string NewCardReviewScreenName = "New Card - Review";
        public const string NewCardSuccessScreenName = "New Card - Success";
        public const string NewCardReceivedScreenName = "New Card - Received";

        //Interaction Key
        public const string LoginAction = "Login";
        /// <summary>
        /// The four constants after it hold the login method texts: "Password", "Touch", "Face" and
        /// "PIN".
        /// </summary>
        public const string LoginTypeLabel = "Login Type";
        public const string PasswordLoginType = "Password";
        public const string TouchLoginType = "Touch";
        public const string FaceLoginType = "Face";
        public const string PinLoginType = "PIN";

        /// <summary>
        /// The three enable actions share their texts with EnableBalancePreviewScreenName and
        /// EnablePinScreenName. EnableTouchAction is the exception: it does not match
        /// EnableTouchIDScreenName.
        /// </summary>
        public const string EnableBalancePreviewAction = "Enable Balance Preview";
        public const string EnablePinAction = "Enable Pin";
        public const string EnableTouchAction = "Enable Touch";

        public const string PasswordLoginErrorLabel = "Password Login Error";
        /// <summary>
        /// Both PIN errors end in "Invalid PIN"; only the first word, "Login" or "Settings", tells
        /// them apart.
        /// </summary>
        public const string PinLoginError = "Login Invalid PIN";
        public const string PinSettingsError = "Settings Invalid PIN";
        public const string BioLoginErrorLabel = "Biometric Login Error";
        public const string BiometricPinFallbackLabel = "Biometric PIN Fallback";
        
        /// <summary>
        /// Sits with ErrorTextLabel and ScreenNameLabel, the next two constants.
        /// </summary>
        public const string SupportedErrorTriggerAction = "Supported Error Trigger";
        public const string ErrorTextLabel = "Error Text";
        public const string ScreenNameLabel = "Screen Name";
        public const string ActivateCardIncorrectAnswerError = "Activate Card Incorrect Answer";
        public const string ActivateCardInvalidNumberError = "Activate Card Invalid Number";

        //Login Status Key
        public const string LoggedInDimensionValue = "Logged In";
        public const string LoggedOutDimensionValue = "Logged Out";

        //Permission
        public const string LocationEnabledAction = "Enable Location Permissions";

        //Map screens
        public const string OpenMapsAction = "Open in Maps";
        public const string SearchHelpCenterAction = "Search Help Center";
        public const string SearchATMFinderAction = "Search ATMs";

        //Lost/Stolen Report
        public const string UpdateAddressAction = "Update Address";
        public const string UpdateEmailAction = "Update Email";
        public const string UpdatePhoneAction = "Update Phone Number";
        public const string UpdateNicknameAction = "Update Account Nickname";
        /// <summary>
        /// "Card LostStolen" has no space between Lost and Stolen. It is distinct from
        /// ReportLostOrStolenAction's "Report Lost or Stolen".
        /// </summary>
        public const string LostOrStolenAction = "Card LostStolen";
        /// <summary>
        /// Same text as AccountReportFraudScreenName.
        /// </summary>
        public const string ReportFraudAction = "Report Fraud";
        public const string CallMemberServicesAction = "Call Member Services";
        public const string RedeemRewardsAction = "Redeem Rewards";

        //Account Transfer
        public const string UpdateTransferAction = "Update Transfer";
        public const string UpdateTransferMemoAction = "Update Memo";
        public const string TransactionTransferAction = "Transaction Transfer";
        public const string TransferFromAccountLabel = "From Account";
        public const string TransferToAccountLabel = "To Account";

        //Account History
        public const string FilterTransactionsAction = "Filter Transactions";
        public const string SearchTransactionsAction = "Search Transactions";
        /// <summary>
        /// FiltersUsedLabel is followed by the filter texts "History", "Amount" and "Check Number".
        /// NoFiltersLabel holds "None".
        /// </summary>
        public const string FiltersUsedLabel = "Filters Used";
        public const string HistoryFilterLabel = "History";
        public const string AmountFilterLabel = "Amount";
        public const string CheckNumberFilterLabel = "Check Number";
        public const string NoFiltersLabel = "None";

        //Deposit/Deposit History
        public const string CameraEnabledAction = "Update Photo";
        public const string CheckCaptureAction = "Check Captue";

        //Message Center
        public const string SecureMessageSentAction = "Send Secure Message";
        public const string MessageTypeLabel = "Message Type";

        /// <summary>
        /// These six actions have no heading. LogoutAction and SignOffAction hold the same texts as
        /// LogOutLabel and SignOffLabel below.
        /// </summary>
        public const string OfflineAction = "Currently Offline";
        public const string EnjoyingAppAction = "Enjoying our App";
        public const string RateAppAction = "Rate our App";
        public const string LogoutAction = "Log Out";
        public const string SignOffAction = "Sign Off";
        public const string ConfirmDeletionAction = "Confirm Deletion";

        public const string ShowTotalDepositBalanceAction = "Show Total Balance";
        public const string MakeDepositAction = "Make Deposit";

        //Bill Pay
        public const string BillPayAction = "Bill Pay";

        //Travel Notifications
        public const string TravelNotificationsAction = "Travel Notifications";

        //Card Management
        public const string ActivateCardAction = "Activate Card";
        public const string RequestNewCardAction = "Request New Card";
        public const string RequestReplaceCardAction = "Request Replace Card";
        public const string ReportLostAction = "Report Lost";
        public const string ReportStolenAction = "Report Stolen";
        /// <summary>
        /// Same text as ReportLostStolenCategory and ReportGrouping.
        /// </summary>
        public const string ReportLostOrStolenAction = "Report Lost or Stolen";
        public const string ReportLocationAction = "Report Location Lost";
        public const string LocationSubmittedLabel = "Location Submitted";
        /// <summary>
        /// The comma is part of the text, so this is one string that reads as two parts.
        /// </summary>
        public const string DebitLostStolenLocationLabel = "Debit, N/A";


        //Alert
        public const string GoToSettingsLabel = "Go to Settings";
        public const string NoThanksLabel = "No Thanks";
        public const string LikeAppLabel = "I Like the App";
        public const string FeedbackLabel = "I Have Feedback";
        public const string RateAldevoLabel = "Rate Aldevo";
        /// <summary>
        /// Same text as LogoutAction; only the capital O in the name differs.
        /// </summary>
        public const string LogOutLabel = "Log Out";
        /// <summary>
        /// Same text as SignOffAction.
        /// </summary>
        public const string SignOffLabel = "Sign Off";
        public const string DeleteLabel = "Delete";
        public const string CancelLabel = "Cancel";

        //Travel Notifications Screens
        public const string TravelNotificationsReviewScreenName = "Travel Notifications - Review";
        public const string TravelNotificationsMyCardsScreenName = "Travel Notifications - My Cards";
        public const string TravelNotificationsSuccessScreenName = "Travel Notifications - Success";
        public const string TravelDestinationsScreenName = "Travel Notifications - Destinations";
        public const string TravelNotificationsCommentsScreenName = "Travel Notifications - Comments";
        public const string TravelNotificationsTravelDatesScreenName = "Travel Notifications - Dates";
    }
}
