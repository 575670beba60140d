/*
 * Builds one process-wide table that pairs each core view model type with the Android view type
 * shown for it, taken from the Droid activity and fragment namespaces. The static class holds the
 * table in a single public field, and its static constructor fills it once before any code first
 * touches that field. After that, code can resolve a view by looking up the exact runtime type of
 * a view model. Keys are unique types, but values may repeat: ActivateCompleteViewModel and
 * SuccessViewModel both resolve to SuccessActivity. A key maps to exactly one view type.
 */
using System;
using System.Collections.Generic;
using SelvaVan.Core;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.ATMLocator;
using SelvaVan.Core.ViewModels.BillPay;
using SelvaVan.Core.ViewModels.BillPay.PendingPayments;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Settings;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Activities.ATMLocator;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Droid.Activities.Dashboard.Accounts;
using SelvaVan.Droid.Activities.Dashboard.BillPay;
using SelvaVan.Droid.Activities.Dashboard.CardManagement.ActivateCard;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using SelvaVan.Droid.Activities.Dashboard.Settings;
using SelvaVan.Droid.Activities.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Activities.Dashboard.Transfers;
using SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Manage;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Help;
using SelvaVan.Droid.Activities.Login;
using SelvaVan.Droid.Activities.MessageCenter;
using SelvaVan.Droid.Fragments.Dashboard;
using SelvaVan.Droid.Fragments.Dashboard.Accounts;
using SelvaVan.Droid.Fragments.Dashboard.BillPay;
using SelvaVan.Droid.Fragments.Dashboard.Deposit;
using SelvaVan.Droid.Fragments.Dashboard.More;
using SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Droid.Fragments.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Fragments.Help;
using SelvaVan.Droid.Fragments.MessageCenter;
using SelvaVan.Droid.UI.Activities;
using SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Transfers.History;
using SelvaVan.Droid.UI.Activities.Login;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard;
using Activity = Android.App.Activity;

namespace SelvaVan.Droid
{
	/// <summary>
	/// A static class holding the view-model-to-view table. It has no instance state, so every
	/// caller in the process reads the same table through Instance. Since the class only holds
	/// data, a new screen becomes reachable only after a matching pair is added inside the static
	/// constructor below.
	/// </summary>
	public static class AldevoViewLookup
	{
		/// <summary>
		/// The map from view model type to view type, typed as IDictionary so callers see only the
		/// interface. It is a plain assignable public field, so any code can replace it or add to
		/// it, and later lookups see those changes. Dictionary keys on Type equality, so only exact
		/// types match: a subclass of a listed view model has no entry unless it is listed itself.
		/// Looking up a missing key with the indexer throws KeyNotFoundException, while TryGetValue
		/// returns false and leaves the view type null.
		/// </summary>
		public static IDictionary<Type, Type> Instance;

		/// <summary>
		/// The runtime runs this static constructor once, before the first access to Instance, so
		/// every reader sees the populated table rather than null. If this body threw, the type
		/// would fail to initialise, and every later use of AldevoViewLookup would raise
		/// TypeInitializationException instead of retrying.
		/// </summary>
		static AldevoViewLookup()
		{
			// Filled with index-initializer syntax, so each entry is an indexer set and not an Add
			// call: a repeated key would silently overwrite the earlier value instead of throwing.
			// Same-named view models from different namespaces are written fully qualified, such
			// as the two EditNicknameViewModel, EditAddressViewModel and EditPhoneNumberViewModel
			// types, so each is its own key. Each closed generic AccountDetailViewModel<T> is a
			// distinct key. For example, typeof(AccountDetailViewModel<LoanInfo>) resolves to
			// LoanDetailFragment, while an AccountDetailViewModel closed over any type not listed
			// here has no entry.
			Instance = new Dictionary<Type, Type>
			{
                [typeof(LoginViewModel)] = typeof(LoginActivity),
                [typeof(PINLoginViewModel)] = typeof(PINLoginActivity),
                [typeof(PINConfirmationViewModel)] = typeof(PINConfirmationActivity),
                [typeof(CreatePINViewModel)] = typeof(CreatePINActivity),
                [typeof(EnablePINViewModel)] = typeof(EnablePINActivity),
                [typeof(EnableBalancePreviewViewModel)] = typeof(EnableBalancePreviewActivity),
                [typeof(EnableFingerprintViewModel)] = typeof(EnableFingerprintActivity),
                [typeof(ChallengeQuestionViewModel)] = typeof(ChallengeQuestionActivity),
                [typeof(AuthenticationCodeViewModel)] = typeof(AuthenticationCodeActivity),
                [typeof(AuthCodeFailedSmsEmailViewModel)] = typeof(AuthCodeFailedSmsEmailActivity),
                [typeof(LockedOutAuthCodeViewModel)] = typeof(LockedOutAuthCodeActivity),
                [typeof(BalancePreviewViewModel)] = typeof(BalancePreviewActivity),
                [typeof(ATMDetailViewModel)] = typeof(ATMDetailActivity),
                [typeof(ATMLocatorViewModel)] = typeof(ATMLocatorActivity),
                [typeof(DashboardViewModel)] = typeof(DashboardActivity),
                [typeof(AccountsViewModel)] = typeof(AccountsFragment),
                [typeof(BillPayLandingViewModel)] = typeof(BillPayLandingFragment),
                [typeof(TransferLandingViewModel)] = typeof(TransferLandingFragment),
                [typeof(DepositLandingViewModel)] = typeof(DepositLandingFragment),
                [typeof(SettingsViewModel)] = typeof(SettingsFragment),
                [typeof(AccountDetailContainerViewModel)] = typeof(AccountDetailContainerActivity),
                [typeof(AccountDetailViewModel<Core.Models.API.Account.ShareInfo>)] = typeof(ShareDetailFragment),
                [typeof(AccountDetailViewModel<Core.Models.API.Account.MortgageInfo>)] = typeof(MortgageDetailFragment),
                [typeof(AccountDetailViewModel<Core.Models.API.Account.LoanInfo>)] = typeof(LoanDetailFragment),
                [typeof(AccountDetailViewModel<Core.Models.API.Account.CreditCardInfo>)] = typeof(CreditCardDetailFragment),
                [typeof(AccountDetailViewModel<Core.Models.API.Account.CreditLoanInfo>)] = typeof(CreditLoanDetailFragment),
                [typeof(AccountDetailViewModel<Core.Models.API.Account.LoadingAccountInfo>)] = typeof(LoadingAccountDetailFragment),
                [typeof(AccountListViewModel)] = typeof(AccountListFragment),
                [typeof(Core.ViewModels.Dashboard.Accounts.EditNicknameViewModel)] = typeof(Activities.Dashboard.Accounts.EditNicknameActivity),
                [typeof(InquireTransactionViewModel)] = typeof(InquireTransactionActivity),
                [typeof(TransactionDetailViewModel)] = typeof(TransactionDetailActivity),
                [typeof(FilterTransactionsViewModel)] = typeof(FilterTransactionsActivity),
                [typeof(ManagePayeeViewModel)] = typeof(ManagePayeeActivity),
				[typeof(PayeesViewModel)] = typeof(PayeesActivity),
				[typeof(AddPayeeDisclaimerViewModel)] = typeof(AddPayeeDisclaimerActivity),
                [typeof(EnterAccountNumberViewModel)] = typeof(EnterAccountNumberFragment),
                [typeof(EnterNameOnAccountViewModel)] = typeof(EnterNameOnAccountFragment),
                [typeof(EnterPayeeAddressViewModel)] = typeof(EnterPayeeAddressFragment),
                [typeof(EnterPayeeNameViewModel)] = typeof(EnterPayeeNameFragment),
                [typeof(EnterPayeeNicknameViewModel)] = typeof(EnterPayeeNicknameActivity),
                [typeof(EnterPayeePhoneNumberViewModel)] = typeof(EnterPayeePhoneNumberFragment),
                [typeof(ReviewAddPayeeViewModel)] = typeof(ReviewAddPayeeFragment),
                [typeof(EditAccountNumberViewModel)] = typeof(EditAccountNumberActivity),
                [typeof(Core.ViewModels.Dashboard.BillPay.ManagePayee.EditAddressViewModel)] = typeof(Activities.Dashboard.BillPay.EditAddressActivity),
                [typeof(EditNameOnAccountViewModel)] = typeof(EditNameOnAccountActivity),
                [typeof(EditNameViewModel)] = typeof(EditNameActivity),
                [typeof(Core.ViewModels.Dashboard.BillPay.ManagePayee.EditNicknameViewModel)] = typeof(Activities.Dashboard.BillPay.EditNicknameActivity),
                [typeof(Core.ViewModels.Dashboard.BillPay.ManagePayee.EditPhoneNumberViewModel)] = typeof(Activities.Dashboard.BillPay.EditPhoneNumberActivity),
                [typeof(NumberOfPaymentsViewModel)] = typeof(NumberOfPaymentsActivity),
                [typeof(PayAmountViewModel)] = typeof(PayAmountFragment),
                [typeof(PayFrequencyViewModel)] = typeof(PayFrequencyActivity),
                [typeof(PayFromViewModel)] = typeof(PayFromFragment),
                [typeof(PaymentDateViewModel)] = typeof(PaymentDateFragment),
                [typeof(PaymentMemoViewModel)] = typeof(PaymentMemoActivity),
                [typeof(PayToViewModel)] = typeof(PayToFragment),
                [typeof(ReviewPayBillViewModel)] = typeof(ReviewPayBillFragment),
                [typeof(EditAmountViewModel)] = typeof(EditAmountActivity),
                [typeof(EditPayFromViewModel)] = typeof(EditPayFromActivity),
                [typeof(EditPaymentDateViewModel)] = typeof(EditPaymentDateActivity),
                [typeof(ManagePaymentViewModel)] = typeof(ManagePaymentActivity),
                [typeof(PendingPaymentsViewModel)] = typeof(PendingPaymentsActivity),
                [typeof(AddPayeeWorkflowContainerViewModel)] = typeof(AddPayeeWorkflowContainerActivity),
                [typeof(BillPayWorkflowContainerViewModel)] = typeof(BillPayWorkflowContainerActivity),
				[typeof(BillPayHistoryViewModel)] = typeof(BillPayHistoryActivity),
                [typeof(BillPayHistoryFiltersAggregateViewModel)] = typeof(BillPayHistoryFiltersAggregateActivity),
                [typeof(BillPayHistoryFiltersPayeeViewModel)] = typeof(BillPayHistoryFiltersPayeeActivity),
                [typeof(BillPayHistoryItemDetailViewModel)] = typeof(BillPayHistoryItemDetailActivity),
                [typeof(BillPayHistoryInquiryViewModel)] = typeof(BillPayHistoryInquiryActivity),
                [typeof(MyCardsViewModel)] = typeof(MyCardsFragment),
                [typeof(TravelNotificationsWorkflowContainerViewModel)] = typeof(TravelNotificationsWorkflowContainerActivity),
                [typeof(ReviewTravelNotificationsViewModel)] = typeof(ReviewTravelNotificationsFragment),
                [typeof(TravelDatesViewModel)] = typeof(TravelDatesFragment),
                [typeof(TravelDestinationsViewModel)] = typeof(TravelDestinationsFragment),
                [typeof(TravelCommentsViewModel)] = typeof(TravelCommentsActivity),
                [typeof(DepositAmountViewModel)] = typeof(DepositAmountFragment),
                [typeof(DepositEnrollDisclaimerViewModel)] = typeof(DepositEnrollDisclaimerActivity),
                [typeof(DepositHistoryViewModel)] = typeof(DepositHistoryActivity),
                [typeof(DepositSessionDisclaimerViewModel)] = typeof(DepositSessionDisclaimerFragment),
                [typeof(DepositToViewModel)] = typeof(DepositToFragment),
                [typeof(ManageDepositViewModel)] = typeof(ManageDepositActivity),
                [typeof(RequestCameraPermissionDialogViewModel)] = typeof(RequestCameraPermissionDialogActivity),
                [typeof(ReviewDepositViewModel)] = typeof(ReviewDepositFragment),
                [typeof(ScanCheckViewModel)] = typeof(ScanCheckActivity),
                [typeof(DepositWorkflowContainerViewModel)] = typeof(DepositWorkflowContainerActivity),
                [typeof(CheckImageViewModel)] = typeof(CheckImageActivity),
                [typeof(MessageCenterDetailViewModel)] = typeof(MessageCenterDetailFragment),
                [typeof(MessageCenterLandingViewModel)] = typeof(MessageCenterLandingFragment),
                [typeof(MessagesContainerViewModel)] = typeof(MessagesContainerActivity),
                [typeof(MessageBodyViewModel)] = typeof(MessageBodyFragment),
                [typeof(MessageCategorySelectionViewModel)] = typeof(MessageCategorySelectionFragment),
                [typeof(MessageSubjectViewModel)] = typeof(MessageSubjectFragment),
                [typeof(MessageComposeWorkflowViewModel)] = typeof(MessageComposeWorkflowActivity),
                [typeof(ConfirmNewPinViewModel)] = typeof(ConfirmNewPinActivity),
                [typeof(ConfirmOldPINViewModel)] = typeof(ConfirmOldPINActivity),
                [typeof(CardManagementViewModel)] = typeof(CardManagementFragment),
                [typeof(CreateOrUpdatePinViewModel)] = typeof(CreateOrUpdatePinActivity),
                [typeof(Core.ViewModels.Dashboard.Settings.EditAddressViewModel)] = typeof(Activities.Dashboard.Settings.EditAddressActivity),
                [typeof(Core.ViewModels.Dashboard.Settings.EditPhoneNumberViewModel)] = typeof(Activities.Dashboard.Settings.EditPhoneNumberActivity),
                [typeof(PersonalInfoViewModel)] = typeof(PersonalInfoActivity),
                [typeof(SettingsChallengeQuestionViewModel)] = typeof(SettingsChallengeQuestionActivity),
                [typeof(MoreContainerViewModel)] = typeof(MoreContainerActivity),
                [typeof(SettingsListViewModel)] = typeof(SettingsListFragment),
                [typeof(AppLoginViewModel)] = typeof(AppLoginFragment),
                [typeof(ProfileViewModel)] = typeof(ProfileFragment),
                [typeof(TransferAccountsViewModel)] = typeof(TransferAccountsActivity),
                [typeof(BankAccountNumberViewModel)] = typeof(BankAccountNumberFragment),
                [typeof(BankRoutingNumberViewModel)] = typeof(BankRoutingNumberFragment),
                [typeof(ConfirmDepositViewModel)] = typeof(ConfirmDepositActivity),
                [typeof(ExternalTransferAccountDisclaimerViewModel)] = typeof(ExternalTransferAccountDisclaimerFragment),
                [typeof(LastNameViewModel)] = typeof(LastNameFragment),
                [typeof(ManageTransferAccountViewModel)] = typeof(ManageTransferAccountActivity),
                [typeof(MembershipAccountNumberViewModel)] = typeof(MembershipAccountNumberFragment),
                [typeof(ReviewAddTransferViewModel)] = typeof(ReviewAddTransferFragment),
                [typeof(TransferAccountNicknameViewModel)] = typeof(TransferAccountNicknameActivity),
                [typeof(TypeOfAccountViewModel)] = typeof(TypeOfAccountFragment),
                [typeof(ManageScheduledTransfersViewModel)] = typeof(ManageScheduledTransfersActivity),
                [typeof(ReviewScheduledTransferViewModel)] = typeof(ReviewScheduledTransferActivity),
                [typeof(UpdateTransferAmountViewModel)] = typeof(UpdateTransferAmountActivity),
                [typeof(IRAContributionYearViewModel)] = typeof(IRAContributionYearFragment),
                [typeof(ReviewTransferViewModel)] = typeof(ReviewTransferFragment),
                [typeof(TransferAmountViewModel)] = typeof(TransferAmountFragment),
                [typeof(TransferDateViewModel)] = typeof(TransferDateFragment),
                [typeof(TransferFromViewModel)] = typeof(TransferFromFragment),
                [typeof(TransferMemoViewModel)] = typeof(TransferMemoActivity),
                [typeof(TransferToMemberViewModel)] = typeof(TransferToMemberFragment),
                [typeof(TransferToViewModel)] = typeof(TransferToFragment),
                [typeof(TransferAccountWorkflowContainerViewModel)] = typeof(TransferAccountWorkflowContainerActivity),
                [typeof(TransferWorkflowContainerViewModel)] = typeof(TransferWorkflowContainerActivity),
                [typeof(TransferHistoryViewModel)] = typeof(TransferHistoryActivity),
                [typeof(TransferHistoryDetailViewModel)] = typeof(TransferHistoryDetailActivity),
                [typeof(TransferHistoryInquiryViewModel)] = typeof(TransferHistoryInquiryActivity),
                [typeof(TransferHistoryFiltersViewModel)] = typeof(TransferHistoryFiltersActivity),
                [typeof(AccountNumberDialogViewModel)] = typeof(AccountNumberDialogActivity),
                [typeof(AppUpdateDialogViewModel)] = typeof(AppUpdateDialogActivity),
                [typeof(AtmRebateDialogViewModel)] = typeof(AtmRebateDialogActivity),
                [typeof(ReportFraudDialogViewModel)] = typeof(ReportFraudDialogActivity),
                [typeof(ReportLostOrStolenCardDialogViewModel)] = typeof(ReportLostOrStolenCardDialogActivity),
                [typeof(DeleteConfirmationDialogViewModel)] = typeof(DeleteConfirmationDialogActivity),
                [typeof(LogoutDialogViewModel)] = typeof(LogoutDialogActivity),
                [typeof(SignOffDialogViewModel)] = typeof(SignOffDialogActivity),
                [typeof(NetworkUnavailableDialogViewModel)] = typeof(NetworkUnavailableDialogActivity),
                [typeof(PermissionDeniedDialogViewModel)] = typeof(PermissionDeniedDialogActivity),
                [typeof(FingerprintsUpdatedDialogViewModel)] = typeof(FingerprintsUpdatedDialogActivity),
                [typeof(RateAppDialogViewModel)] = typeof(RateAppDialogActivity),
                [typeof(SystemMaintenanceDialogViewModel)] = typeof(SystemMaintenanceDialogActivity),
                [typeof(AlertDialogViewModel)] = typeof(AlertDialogActivity),
                [typeof(MicrAccountNumberDialogViewModel)] = typeof(MicrAccountNumberDialogActivity),
                [typeof(FeatureNotAvailableDialogViewModel)] = typeof(FeatureNotAvailableDialogActivity),
                [typeof(CardNotAvailableDialogViewModel)] = typeof(CardNotAvailableDialogActivity),
                [typeof(HelpViewModel)] = typeof(HelpActivity),
                [typeof(HelpLandingViewModel)] = typeof(HelpLandingActivity),
                [typeof(HelpDetailViewModel)] = typeof(HelpDetailFragment),
                [typeof(ReplaceCardWorkflowContainerViewModel)] = typeof(ReplaceCardWorkflowContainerActivity),
                [typeof(ReviewReplaceCardViewModel)] = typeof(ReviewReplaceCardFragment),
                [typeof(ChooseCardToReplaceViewModel)] = typeof(ChooseCardToReplaceFragment),
                [typeof(LostOrStolenViewModel)] = typeof(LostOrStolenFragment),
                [typeof(LastFourDigitsSSNViewModel)] = typeof(LastFourDigitsSSNFragment),
                [typeof(ChooseMemberViewModel)] = typeof(ChooseMemberFragment),
                [typeof(ChooseDeliveryOptionViewModel)] = typeof(ChooseDeliveryOptionFragment),
                [typeof(AddFundsToSavingsViewModel)] = typeof(AddFundsToSavingsFragment),
                [typeof(LostStolenWorkflowContainerViewModel)] = typeof(LostStolenWorkflowContainerActivity),
                [typeof(ReviewLostStolenCardViewModel)] = typeof(ReviewLostStolenCardFragment),
                [typeof(ChooseLostStolenCardViewModel)] = typeof(ChooseLostStolenCardFragment),
                [typeof(WarningViewModel)] = typeof(WarningFragment),
                [typeof(ChooseReasonViewModel)] = typeof(ChooseReasonFragment),
                [typeof(PossibleFraudViewModel)] = typeof(PossibleFraudFragment),
                [typeof(NewCardUnavailableViewModel)] = typeof(NewCardUnavailableFragment),
                [typeof(PINCompromisedViewModel)] = typeof(PINCompromisedFragment),
                [typeof(ChooseLocationViewModel)] = typeof(ChooseLocationFragment),
                [typeof(ChooseStateViewModel)] = typeof(ChooseStateFragment),
                [typeof(ChooseCountryViewModel)] = typeof(ChooseCountryFragment),
                [typeof(LostStolenDeliveryViewModel)] = typeof(LostStolenDeliveryFragment),
                [typeof(LostStolenAddFundsViewModel)] = typeof(LostStolenAddFundsFragment),
                [typeof(ReportFraudViewModel)] = typeof(ReportFraudActivity),
                [typeof(ReviewLostStolenSuccessViewModel)] = typeof(ReviewLostStolenSuccessActivity),
                [typeof(ActivateCardWorkflowViewModel)] = typeof(ActivateCardWorkflowActivity),
                [typeof(ActivateSecurityQuestionViewModel)] = typeof(ActivateSecurityQuestionFragment),
                [typeof(ActivateIncorrectAnswerViewModel)] = typeof(ActivateIncorrectAnswerActivity),
                [typeof(InvalidCardNumberViewModel)] = typeof(InvalidCardNumberActivity),
                [typeof(ActivateCompleteViewModel)] = typeof(SuccessActivity),
                [typeof(ActivateCardNumberViewModel)] = typeof(ActivateCardNumberFragment),
                [typeof(NeedAPINViewModel)] = typeof(NeedAPINActivity),
                [typeof(NewCardWorkflowContainerViewModel)] = typeof(NewCardWorkflowContainerActivity),
                [typeof(ReviewNewCardViewModel)] = typeof(ReviewNewCardFragment),
                [typeof(ChooseNewCardAccountViewModel)] = typeof(ChooseNewCardAccountFragment),
                [typeof(ChooseNewCardMemberViewModel)] = typeof(ChooseNewCardMemberFragment),
                [typeof(ChooseCardImageViewModel)] = typeof(ChooseCardImageFragment),
                [typeof(ChooseDeliveryNewCardViewModel)] = typeof(ChooseDeliveryNewCardFragment),
                [typeof(AddFundsNewCardViewModel)] = typeof(AddFundsNewCardFragment),
                [typeof(ATMCardDisclaimerViewModel)] = typeof(ATMCardDisclaimerFragment),
                [typeof(ReceivedViewModel)] = typeof(ReceivedActivity),
                [typeof(WebViewModel)] = typeof(AldevoWebViewActivity),
                [typeof(AuthenticationWebViewModel)] = typeof(AuthenticationWebViewActivity),
                [typeof(SuccessViewModel)] = typeof(SuccessActivity),
                [typeof(SystemMaintenanceViewModel)] = typeof(SystemMaintenanceActivity),
                [typeof(SessionTimedOutViewModel)] = typeof(SessionTimedOutActivity),
                [typeof(GettingSessionDetailsViewModel)] = typeof(GettingSessionDetailsActivity),
                [typeof(ESignViewModel)] = typeof(ESignActivity),
            };
		}
	}
}
