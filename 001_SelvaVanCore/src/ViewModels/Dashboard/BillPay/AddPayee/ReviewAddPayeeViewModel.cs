/*
 * Shows the values gathered during the add-payee workflow as review rows and then submits them as
 * a bill pay request. Each entry screen publishes a message, and the constructor subscribes one
 * handler per message type; each handler adds or replaces a row in PayeeInfo at the position given
 * by RowType. Tapping a row runs that row's own action, which calls ClearReview just past the row
 * and navigates back to its entry screen. DoAddPayee builds its request from
 * AddPayeeContainer.Current rather than from the rows. On success it refreshes the payee
 * repository, records analytics, shows the success screen and closes itself.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Extensions;
    using Messages;
    using Services;
    using Services.API.BillPay;
    using Table;
    using Constants;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Messenger;
    using Utilities;
    using Transfers.Transfer;
    using Analytics = Services.Analytics;

    /// <summary>
    /// GetAnalyticsInfo returns this name and category for the view model, unless an MvxViewModel
    /// attribute on the runtime type points the lookup at another type.
    /// </summary>
    [Analytics("Bill Pay - Review Payee", "Bill Pay")]
    public class ReviewAddPayeeViewModel : WorkflowReviewViewModel
    {
        public static readonly int TotalSteps = 7;
        public override string HelpKey => HelpKeys.BillPayKeys.AddPayeeKey;
        /// <summary>
        /// PayeeInfo is the same collection as ReviewItems, so the message handlers below fill the
        /// list that the review screen shows.
        /// </summary>
        public ObservableCollection<RowViewModel> PayeeInfo => ReviewItems;

        public override ICommand RowSelectedCommand
        {
            // A new command is built on every read. It hands the tapped row to OnRowSelected,
            // which runs that row's OnSelected action.
            get { return new MvxCommand<RowViewModel>(OnRowSelected); }
        }
    
        public MvxAsyncCommand ShowEnterPayeeNameCommand { get; private set; }

        async Task ShowEnterPayeeName()
        {
            await _navigationService.Navigate<EnterPayeeNameViewModel>();
        }

        readonly IBillPayService _billPayService;
        readonly IBillPayeeAccountsRepository _repository;
        /// <summary>
        /// The MvvmCross messenger holds subscriptions weakly by default, so these tokens must stay
        /// referenced for as long as the handlers should keep receiving messages.
        /// </summary>
        IList<MvxSubscriptionToken> _messengerSubscriptions;
        readonly WorkflowContainerToken _workflowToken;

        public ReviewAddPayeeViewModel(IBillPayService billPayService, IBillPayeeAccountsRepository repository)
        {
            _billPayService = billPayService;
            _repository = repository;
            // The workflow container is created when this view model is built. DoAddPayee and
            // OnPhoneNumberChange later read and write AddPayeeContainer.Current.
            _workflowToken = AddPayeeContainer.Create();
            
            Title = Header = StringServices.YourInformation;
            Subheader = StringServices.PleaseReview;
            ReviewTitle = Strings.Review;

            // Saving from the review screen runs DoAddPayee.
            CompleteReviewUserCommand = new AsyncUserCommand(DoAddPayee, StringServices.SaveChanges);
            ShowEnterPayeeNameCommand = new MvxAsyncCommand(ShowEnterPayeeName);
            _messengerSubscriptions = new List<MvxSubscriptionToken>
            {
                Messenger.Subscribe<PayeeNameMessage>(OnNameChange),
                Messenger.Subscribe<PayeeAddressMessage>(OnAddressChange),
                Messenger.Subscribe<PayeeNameOnAccountMessage>(OnPayeeNameOnAccountChange),
                Messenger.Subscribe<PayeeAccountNumberMessage>(OnAccountNumberChange),
                Messenger.Subscribe<PayeePhoneNumberMessage>(OnPhoneNumberChange),
                Messenger.Subscribe<PayeeNicknameMessage>(OnNicknameChange)
            };
        }

        /// <summary>
        /// Reads every field from the shared container, so the container must be filled before this
        /// runs. PhoneNumber, PayeeAddress, City and State must be non-null. City must have at
        /// least one character, or Substring throws.
        /// </summary>
        public async Task DoAddPayee()
        {
            var container = AddPayeeContainer.Current;
            // Each FormStrings phone token is stripped from the phone number. For City only the
            // first character is uppercased, so "oak park" becomes "Oak park". State is uppercased
            // in full, so "tx" becomes "TX".
            var request = new Models.API.BillPay.AddPayee.Request
            {
                NameOnAccount = container.PayeeNameOnAccount,
                AccountNumber = container.AccountNumber,
                PayeeName = container.PayeeName,
                Phone = container.PhoneNumber.Replace(FormStrings.PhoneNumberParenthesesLeft, string.Empty)
                    .Replace(FormStrings.PhoneNumberParenthesesRight, string.Empty)
                    .Replace(FormStrings.PhoneNumberOpenParentheses, string.Empty)
                    .Replace(FormStrings.PhoneNumberClosedParentheses, string.Empty)
                    .Replace(FormStrings.PhoneNumberHyphen, string.Empty),
                AddressLine1 = container.PayeeAddress.Address1,
                City = container.PayeeAddress.City.Substring(0, 1).ToUpper() + container.PayeeAddress.City.Substring(1),
                State = container.PayeeAddress.State.ToUpper(), 
                ZipCode = container.PayeeAddress.Zip,
            };
            if(string.IsNullOrWhiteSpace(container.PayeeAddress.Address2) == false)
            {
                request.AddressLine2 = container.PayeeAddress.Address2;
            }
            if(string.IsNullOrWhiteSpace(container.Nickname) == false)
            {
                request.NickName = container.Nickname;
            }
            // Disabling the save command while the call runs stops a second tap from posting the
            // same payee twice.
            IsLoading = true;
            CompleteReviewUserCommand.Enabled = false;
            // Posts the request through _billPayService.AddPayee, with the loading state tied to
            // this view model, and waits for a Result that reports success or an error message.
            Result<Models.API.StringResponse> response = await 
                Load.Post<Models.API.BillPay.AddPayee.Request>(request)
                    .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call<Models.API.StringResponse>(_billPayService.AddPayee);

            if (response.IsSuccess)
            {
                // The repository is notified before navigating away, so screens that list payees
                // can refresh to include the new one.
                IsLoading = false;
                await _repository.NotifyAccountsUpdated();

                _analyticsService.SendScreenName(Analytics.BillPayWorkFlow.AddPayee.ScreenName, Analytics.BillPayWorkFlow.AddPayee.Category);
                var parameters = new SuccessParameters(StringServices.PayeeAdded);
                // ConfigureAwait(false) lets the continuation run off the calling context.
                // Close(this) runs only after the success screen has been navigated to.
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(parameters).ConfigureAwait(false);

                await _navigationService.Close(this).ConfigureAwait(false);
                return;
            }

            // On failure the error message is shown, and then loading is cleared and the save
            // command is enabled again so the user can retry.
            await AlertAsync(StringServices.LocalizedString(Ids.AlertWithMessage.Problem), response.ErrorMessage);
            IsLoading = false;
            CompleteReviewUserCommand.Enabled = true;
        }

        /// <summary>
        /// Puts the institution name row at index 0 (RowType.PayeeName), replacing any earlier row
        /// there.
        /// </summary>
        public void OnNameChange(PayeeNameMessage message)
        {
            PayeeInfo.AddOrUpdateValue(
                new NameValueRowViewModel(DoNameSelected, StringServices.NameOfFinancialInstitution, message.PayeeName, image: Dimens.NameRowIconCheck),
                (int)RowType.PayeeName);
        }

        /// <summary>
        /// Formats the address as two or three lines. For example, Address1 "1 Main St", City
        /// "Town", State "ST", Zip "00000" with a blank Address2 gives "1 Main St", a new line,
        /// then "Town, ST 00000". A non-blank Address2 adds its own line between them.
        /// </summary>
        public void OnAddressChange(PayeeAddressMessage message)
        {
            var address = message.PayeeAddress;
            
            string addressText;
            if(string.IsNullOrWhiteSpace(address.Address2))
            {
                addressText = address.Address1 + FormStrings.NewLine + address.City + ", " + address.State + " " + address.Zip;
            }
            else
            {
                addressText = address.Address1 + FormStrings.NewLine + address.Address2 + FormStrings.NewLine + address.City + ", " + address.State + " " + address.Zip;
            }
            PayeeInfo.AddOrUpdateValue(
                new AddressRowViewModel(DoAddressSelected, addressText),
                (int)RowType.PayeeAddress);
        }

        public void OnPayeeNameOnAccountChange(PayeeNameOnAccountMessage message)
        {
            PayeeInfo.AddOrUpdateValue(
                new NameValueRowViewModel(DoPayeeNameOnAccountSelected, StringServices.NameOnAccount, message.PayeeNameOnAccount, image: Dimens.NameRowIcon),
                (int)RowType.NameOnAccount);
        }

        public void OnAccountNumberChange(PayeeAccountNumberMessage message)
        {
            PayeeInfo.AddOrUpdateValue(
                new NameValueRowViewModel(DoAccountNumberSelected, StringServices.AccountNo, message.PayeeAccountNumber, image: Dimens.NameRowNumber),
                (int)RowType.AccountNumber);
        }

        /// <summary>
        /// Besides updating the phone row, this clears the stored nickname.
        /// </summary>
        public void OnPhoneNumberChange(PayeePhoneNumberMessage message)
        {
            PayeeInfo.AddOrUpdateValue(
                new NameValueRowViewModel(DoPhoneNumberSelected, StringServices.PhoneNumber, message.PayeePhoneNumber, image: Dimens.NameRowPhone),
                (int)RowType.PayeePhoneNumber);
            // After this line DoAddPayee omits NickName unless the container's Nickname is set
            // again later. The nickname row itself is not changed here.
            AddPayeeContainer.Current.Nickname = null;
        }

        public void OnNicknameChange(PayeeNicknameMessage nicknameMessage)
        {
            PayeeInfo.AddOrUpdateValue(
                new NickNameRowViewModel(DoNicknameSelected, nicknameMessage.NicknameMessage),
                (int)RowType.Nickname);
        }

        /// <summary>
        /// Each row action calls ClearReview with the position just past its own row, then reopens
        /// that row's entry screen. These methods are async void, so an exception from navigation
        /// is not returned to the caller.
        /// </summary>
        public async void DoNameSelected()
        {
            ClearReview((int)RowType.PayeeName + 1);
            await _navigationService.Navigate<EnterPayeeNameViewModel>();
        }

        public async void DoAddressSelected()
        {
            ClearReview((int)RowType.PayeeAddress + 1);
            await _navigationService.Navigate<EnterPayeeAddressViewModel>();
        }

        public async void DoPayeeNameOnAccountSelected()
        {
            ClearReview((int)RowType.NameOnAccount + 1);
            await _navigationService.Navigate<EnterNameOnAccountViewModel>();
        }

        public async void DoAccountNumberSelected()
        {
            ClearReview((int)RowType.AccountNumber + 1);
            await _navigationService.Navigate<EnterAccountNumberViewModel>();
        }

        public async void DoPhoneNumberSelected()
        {
            ClearReview((int)RowType.PayeePhoneNumber + 1);
            await _navigationService.Navigate<EnterPayeePhoneNumberViewModel>();
        }

        /// <summary>
        /// No ClearReview call here, because Nickname is the last RowType and there are no later
        /// rows.
        /// </summary>
        public async void DoNicknameSelected()
        {
            await _navigationService.Navigate<EnterPayeeNicknameViewModel>();
        }

        /// <summary>
        /// Rows built without an action are ignored because of the null-conditional invoke.
        /// </summary>
        void OnRowSelected(RowViewModel row)
        {
            row.OnSelected?.Invoke();
        }

        /// <summary>
        /// The order of these members matters: their values 0 to 5 are the row positions passed to
        /// AddOrUpdateValue and, plus one, to ClearReview.
        /// </summary>
        public enum RowType { PayeeName = 0, PayeeAddress, NameOnAccount, AccountNumber, PayeePhoneNumber, Nickname}

        #region Messages

        /// <summary>
        /// Notifies the receiver of an PayeeName
        /// </summary>
        public sealed class PayeeNameMessage : AldevoMessage<string>
        {
            public string PayeeName => MessageObject;
            /// <summary>
            /// Initializes a new instance of the <see cref="PayeeNameMessage"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="payeeName">Name of the PayeeName.</param>
            public PayeeNameMessage(object sender, string payeeName) : base(sender, payeeName)
            {
            }
        }

        /// <summary>
        /// An address row is a name-value row fixed to the payee address label and the address
        /// icon. Its value is the multi-line text built in OnAddressChange.
        /// </summary>
        public class AddressRowViewModel : NameValueRowViewModel, IMemoRowViewModel
        {
            public AddressRowViewModel(Action onSelected, string address, bool enabled = true)
                : base(onSelected: onSelected, name: StringServices.PayeeAddress, value: address, enabled: enabled, image: Dimens.AddressRowIcon)
            {
            }
        }

        /// <summary>
        /// Notifies the receiver of an PayeeAddress
        /// </summary>
        public sealed class PayeeAddressMessage : AldevoMessage<PayeeAddressMessagePayload>
        {
            public PayeeAddressMessagePayload PayeeAddress => MessageObject;
            /// <summary>
            /// Initializes a new instance of the <see cref="PayeeAddressMessage"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="payeeAddress">The PayeeAddress.</param>
            public PayeeAddressMessage(object sender, PayeeAddressMessagePayload payeeAddress) : base(sender, payeeAddress)
            {
            }
        }

        /// <summary>
        /// Carries the address fields in one message. Address2 may be blank, which OnAddressChange
        /// and DoAddPayee both treat as no second line.
        /// </summary>
        public struct PayeeAddressMessagePayload
        {
            public string Address1;
            public string Address2;
            public string State;
            public string City;
            public string Zip;
        }
            
        /// <summary>
        /// Notifies the receiver of an PayeeNameOnAccount
        /// </summary>
        public sealed class PayeeNameOnAccountMessage : AldevoMessage<string>
        {
            public string PayeeNameOnAccount => MessageObject;
            /// <summary>
            /// Initializes a new instance of the <see cref="PayeeNameOnAccountMessage"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="payeeNameOnAccount">Name of the PayeeNameOnAccount.</param>
            public PayeeNameOnAccountMessage(object sender, string payeeNameOnAccount) : base(sender, payeeNameOnAccount)
            {
            }
        }
            
        /// <summary>
        /// Notifies the receiver of an PayeeAccountNumber
        /// </summary>
        public sealed class PayeeAccountNumberMessage : AldevoMessage<string>
        {
            public string PayeeAccountNumber => MessageObject;
            /// <summary>
            /// Initializes a new instance of the <see cref="PayeeAccountNumberMessage"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="payeeAccountNumber">Name of the PayeeAccountNumber.</param>
            public PayeeAccountNumberMessage(object sender, string payeeAccountNumber) : base(sender, payeeAccountNumber)
            {
            }
        }
            
        /// <summary>
        /// Notifies the receiver of an PayeePhoneNumber
        /// </summary>
        public sealed class PayeePhoneNumberMessage : AldevoMessage<string>
        {
            public string PayeePhoneNumber => MessageObject;
            /// <summary>
            /// Initializes a new instance of the <see cref="PayeePhoneNumberMessage"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="payeePhoneNumber">Name of the PayeePhoneNumber.</param>
            public PayeePhoneNumberMessage(object sender, string payeePhoneNumber) : base(sender, payeePhoneNumber)
            {
            }
        }

        /// <summary>
        /// The base constructor sets the row's image and value, and this constructor then
        /// overwrites both.
        /// </summary>
        public class NickNameRowViewModel : NameValueRowViewModel
        {
            public NickNameRowViewModel(Action onSelected, string nickname, bool enabled = true)
                : base(onSelected: onSelected,
                        name: StringServices.Nickname,
                        value: nickname,
                        enabled: enabled,
                        image: Dimens.NameRowIcon)
            {
                // The error icon replaces the NameRowIcon passed to the base constructor.
                Image = Dimens.ErrorRowIcon;
                // A blank or null nickname is shown as FormStrings.Optional instead of empty text.
                Value = !string.IsNullOrWhiteSpace(nickname) ? nickname : FormStrings.Optional;
            }
        }
        
        /// <summary>
        /// Notifies the receiver of an PayeeNickname
        /// </summary>
        public sealed class PayeeNicknameMessage : AldevoMessage<string>
        {
            /// <summary>
            /// Unlike the other message classes, the property here is named NicknameMessage, and it
            /// returns the nickname string that OnNicknameChange shows.
            /// </summary>
            public string NicknameMessage => MessageObject;

            /// <summary>
            /// Initializes a new instance of the <see cref="PayeeNicknameMessage"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="nicnameMessage">The nickname.</param>
            public PayeeNicknameMessage(object sender, string nicnameMessage) : base(sender, nicnameMessage)
            {
            }
        }
        #endregion
    }
}
