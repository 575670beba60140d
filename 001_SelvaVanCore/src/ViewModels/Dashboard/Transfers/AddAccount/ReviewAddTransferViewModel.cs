/*
 * Runs the review step of adding an outside transfer account. Other screens in the workflow
 * publish messages carrying the account type, the routing number with its bank name, the account
 * number, the nickname, or the member number and last name. Each receiver writes a row into
 * ReviewItems at a fixed position, and the submit step later reads values back from those same
 * positions, so that row layout is the state the receivers, edit actions and submit step share.
 * Tapping a row runs its edit action, which reopens the matching entry screen. Submitting builds a
 * Request according to the stored account type and posts it; on success it refreshes the account
 * list, shows a success screen and closes this one.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.AddTransferAccount;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{

    [Analytics("Transfer - Review Account", "Transfer")]
    public class ReviewAddTransferViewModel : WorkflowReviewViewModel
    {
        /// <summary>
        /// Row positions for the bank-account layout: type 0, routing number 1, bank name 2,
        /// account number 3, nickname 4.
        /// </summary>
        public enum RowType
        {
            AccountType = 0,
            RoutingNumber = 1,
            InstitutionName = 2,
            AccountNumber = 3,
            Nickname = 4
        }

        /// <summary>
        /// Row positions for the member layout. The type row stays at RowType.AccountType (0), so
        /// these values reuse positions 1 and 2, which the bank layout uses for routing number and
        /// bank name.
        /// </summary>
        public enum MemberAccountRowType
        {
            MembershipAccountNumber = 1,
            LastName = 2,
        }


        private readonly ITransferAccountsRepository _transferAccountsRepository;
        private readonly ITransferService _transferService;
        private readonly WorkflowContainerToken _workflowToken;

        public override string HelpKey => "review_transfer_add_account";

        /// <summary>
        /// These properties read the row on every access instead of caching, so they always return
        /// what the rows show now. Each access assumes its row has already been added.
        /// </summary>
        private string _accountNumber => GetTransferInfo((int)RowType.AccountNumber);
        private string _routingNumber => GetTransferInfo((int)RowType.RoutingNumber);
        private string _nickname => GetTransferInfo((int)RowType.Nickname);

        /// <summary>
        /// In the member layout this reads the same row (index 1) as _routingNumber, and _lastName
        /// shares index 2 with the bank name row. Only _accountType decides which meaning applies.
        /// </summary>
        private string _memberShipAccountNumber => GetTransferInfo((int)MemberAccountRowType.MembershipAccountNumber);
        private string _lastName => GetTransferInfo((int)MemberAccountRowType.LastName);

        /// <summary>
        /// Set only by ReceiveAccountTypeMessage. Until that message arrives, it holds the enum's
        /// default value.
        /// </summary>
        private AccountType _accountType;

        public ReviewAddTransferViewModel(ITransferAccountsRepository transferAccountsRepository, ITransferService transferService)
        {
            _transferAccountsRepository = transferAccountsRepository;
            _transferService = transferService;

            _workflowToken = AddTransferAccountContainer.Create();
            Title = StringServices.LocalizedString("lbl_add_external_account");

            ShowTypeOfAccountCommand = new MvxAsyncCommand(NavigateToTypeOfAccount);

            ReviewLandingHeader = StringServices.LocalizedString("lbl_review");
            ReviewTitle = StringServices.LocalizedString("lbl_review_information");
            ReviewLandingDetail = StringServices.LocalizedString("lbl_ensure_information_is_correct");

            // The submit action. Its Enabled flag is turned off while the request is in flight.
            CompleteReviewUserCommand = new AsyncUserCommand(CompleteAddingExternalTransferAccount,
               StringServices.LocalizedString("lbl_add_external_account"), enabled: true);

            #region Subscription
            // The subscription tokens are kept in Subscriptions because the MvvmCross messenger
            // drops a subscription once nothing holds its token.
            Subscriptions = new[]
            {
                Messenger.Subscribe<AccountTypeMessage>(ReceiveAccountTypeMessage),
                Messenger.Subscribe<RoutingNumberMessage>(ReceiveRoutingNumberMessage),
                Messenger.Subscribe<AccountNumberMessage>(ReceiveAccountNumberMessage),
                Messenger.Subscribe<NicknameMessage>(ReceiveNicknameMessage),
                Messenger.Subscribe<MembershipAccountNumberMessage>(ReceiveMembershipAccountNumberMessage),
                Messenger.Subscribe<LastNameMessage>(ReceiveLastNameMessage)
            };
            #endregion

            // The header starts as the title. ReceiveAccountTypeMessage replaces it once a type is
            // chosen.
            Header = Title;
        }

        #region Info

        public ObservableCollection<RowViewModel> TransferInfo => ReviewItems;

        /// <summary>
        /// Each message class below only exposes its MessageObject under a named property. The
        /// receivers further down turn each message into rows.
        /// </summary>
        public sealed class AccountTypeMessage : AldevoMessage<AccountType>
        {
            public AccountType AccountType => MessageObject;

            public AccountTypeMessage(object sender, AccountType accountType) : base(sender, accountType) { }
        }
        public sealed class RoutingNumberMessage : AldevoMessage<RoutingNumberMessagePayload>
        {
            public string RoutingNumber => MessageObject.RoutingNumber;
            public string InstitutionName => MessageObject.InstitutionName;

            public RoutingNumberMessage(object sender, RoutingNumberMessagePayload payload) : base(sender, payload) { }
        }
        public sealed class AccountNumberMessage : AldevoMessage<string>
        {
            public string AccountNumber => MessageObject;

            public AccountNumberMessage(object sender, string accountNumber) : base(sender, accountNumber) { }
        }
        public sealed class NicknameMessage : AldevoMessage<string>
        {
            public string Nickname => MessageObject;

            public NicknameMessage(object sender, string nickname) : base(sender, nickname) { }
        }

        public sealed class MembershipAccountNumberMessage : AldevoMessage<string>
        {
            public string MembershipAccountNumber => MessageObject;

            public MembershipAccountNumberMessage(object sender, string accountNumber) : base(sender, accountNumber) { }
        }

        public sealed class LastNameMessage : AldevoMessage<string>
        {
            public string LastName => MessageObject;

            public LastNameMessage(object sender, string lastName) : base(sender, lastName) { }
        }

        /// <summary>
        /// Carries the routing number and the bank name together, so one message fills both rows.
        /// </summary>
        public struct RoutingNumberMessagePayload
        {
            public string RoutingNumber;
            public string InstitutionName;
        }
        #endregion

        #region Commands

        /// <summary>
        /// A new command is built on each get. It runs the row's OnSelected callback only when one
        /// is set, so a row built without a callback, such as the bank name row, does nothing when
        /// tapped.
        /// </summary>
        public override ICommand RowSelectedCommand => new MvxCommand<NameValueRowViewModel>(vm =>
        {
            if (vm.OnSelected != null)
                vm.OnSelected();
        });

        public MvxAsyncCommand ShowTypeOfAccountCommand { get; private set; }
        private async Task NavigateToTypeOfAccount()
        {
            await _navigationService.Navigate<TypeOfAccountViewModel>();
        }

        /// <summary>
        /// Casts the row at the given position and returns its displayed Value. A position not yet
        /// filled throws ArgumentOutOfRangeException, and a row of another type throws
        /// InvalidCastException.
        /// </summary>
        private string GetTransferInfo(int index)
        {
            var row = (NameValueRowViewModel)TransferInfo[index];
            return row.Value;
        }

        private async Task CompleteAddingExternalTransferAccount()
        {
            var request = new Request();

            // Member accounts send the member number and last name, with empty routing number,
            // account type and nickname, and are tagged TransferAccountType.G.
            if (_accountType == AccountType.AldevoMember)
            {
                request.AccountNumber = _memberShipAccountNumber;
                request.AccountType = "";
                request.NickName = "";
                request.LastName = _lastName;
                request.TransferAccountType = TransferAccountType.G.ToString();
                request.RoutingNumber = "";
            }
            else
            {
                request.AccountNumber = _accountNumber;
                // Sends the fixed string "lbl_checking_lowercase" for Checking and
                // "lbl_savings_lowercase" for every other non-member type.
                request.AccountType = _accountType == AccountType.Checking ? "lbl_checking_lowercase" : "lbl_savings_lowercase";
                // The nickname row shows the localized "lbl_optional" placeholder until a
                // NicknameMessage replaces it. For example, if the user never entered a nickname,
                // Value equals the placeholder and an empty nickname is sent.
                request.NickName = _nickname == StringServices.LocalizedString("lbl_optional") ? "" : _nickname;
                request.RoutingNumber = _routingNumber;
                request.AccountId = "";
                request.LastName = "";
                request.TransferAccountType = TransferAccountType.E.ToString();
            }

            // Disabled before the await so a second tap cannot post a second request while the
            // first is pending. It is turned back on as soon as the call returns, whether or not
            // it succeeded.
            CompleteReviewUserCommand.Enabled = false;

            var result = await SelvaVan.Core.Utilities.Load.Post(request)
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_transferService.AddTransferAccount);

            CompleteReviewUserCommand.Enabled = true;

            // On failure nothing further happens here, and the user stays on the review screen.
            if (result.IsSuccess)
            {
                // IsLoading brackets the repository refresh so the screen shows activity until the
                // account list has been told to update.
                IsLoading = true;
                await _transferAccountsRepository.NotifyAccountsUpdated();
                IsLoading = false;
                var successParam = new SuccessParameters(StringServices.LocalizedString("lbl_request_submitted_successfully"));
                _analyticsService.SendScreenName("Transfer - Request Account", "Transfer");
                // The success screen is opened first and this review screen is closed afterwards.
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(successParam).ConfigureAwait(false);
                await _navigationService.Close(this).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Each row-editing method passes ClearReview the position just after its own row. Account
        /// type (0) passes 1, routing number (1) passes 2, account number (3) passes 4, member
        /// number (1) passes 2 and last name (2) passes 3. These are async void, so a caller cannot
        /// await them or see their exceptions.
        /// </summary>
        private async void EditAccountType()
        {
            ClearReview(1);
            await NavigateTo<TypeOfAccountViewModel>();
        }

        private async void EditRoutingNumber()
        {
            ClearReview(2);
            await NavigateTo<BankRoutingNumberViewModel>();
        }

        private async void EditAccountNumber()
        {
            ClearReview(4);
            await NavigateTo<BankAccountNumberViewModel>();
        }

        /// <summary>
        /// Unlike the other edit actions, this one calls no ClearReview. It passes the current
        /// nickname to the nickname screen, or an empty string when the row still equals
        /// FormStrings.Optional.
        /// </summary>
        private async void EditNickname()
        {
            var nicknameParameters = new TransferAccountNicknameParameters(_nickname == FormStrings.Optional ? "" : _nickname, null);
            await _navigationService.Navigate<TransferAccountNicknameViewModel, TransferAccountNicknameParameters>(nicknameParameters);
        }

        private async void EditMembershipAccountNumber()
        {
            ClearReview(2);
            await _navigationService.Navigate<MembershipAccountNumberViewModel>();
        }

        private async void EditLastName()
        {
            ClearReview(3);
            await _navigationService.Navigate<LastNameViewModel>();
        }

        #endregion

        #region Receiver

        /// <summary>
        /// Maps the type to a localized label, with an empty label for any other value. It then
        /// stores the raw type for the submit branch, sets header and subheader for the member or
        /// bank flow, and writes row 0.
        /// </summary>
        private void ReceiveAccountTypeMessage(AccountTypeMessage obj)
        {
            var accType = obj.AccountType;
            string accountType;
            switch (accType)
            {
                case AccountType.Checking:
                    accountType = StringServices.LocalizedString("lbl_checking");
                    break;
                case AccountType.Savings:
                    accountType = StringServices.LocalizedString("lbl_savings");
                    break;
                case AccountType.AldevoMember:
                    accountType = StringServices.LocalizedString("lbl_aldevo_member");
                    break;
                default:
                    accountType = "";
                    break;
            }
            _accountType = obj.AccountType;
            if (accType == AccountType.AldevoMember)
            {
                Header = StringServices.LocalizedString("lbl_transfer_from");
                Subheader = StringServices.LocalizedString("lbl_aldevo_member");
            }
            else
            {
                Header = StringServices.LocalizedString("lbl_transfer_from_new_account");
                Subheader = StringServices.LocalizedString("lbl_need_routing_account");
            }

            var accountTypeRow = new NameValueRowViewModel(EditAccountType, StringServices.LocalizedString("lbl_type_of_account"),
                accountType, enabled: true, image: Image.Wallet);
            TransferInfo.AddOrUpdateValue(accountTypeRow, (int)RowType.AccountType);
        }

        /// <summary>
        /// Writes the editable routing number row at 1 and the read-only bank name row at 2, both
        /// from the single payload.
        /// </summary>
        private void ReceiveRoutingNumberMessage(RoutingNumberMessage obj)
        {
            var routingNumberRow = new NameValueRowViewModel(EditRoutingNumber, StringServices.LocalizedString("lbl_routing_number"),
                obj.RoutingNumber, enabled: true, image: Image.Check);

            // The bank name that comes with the routing number is shown as a read-only row that
            // cannot be edited.
            TransferInfo.AddOrUpdateValue(routingNumberRow, (int)RowType.RoutingNumber);

            var institutionNameRow = new NameValueRowViewModel(StringServices.LocalizedString("lbl_bank_name"),
                obj.InstitutionName, enabled: false, image: Image.Bank);
            TransferInfo.AddOrUpdateValue(institutionNameRow, (int)RowType.InstitutionName);
        }

        /// <summary>
        /// Writes the account number at 3 and also resets the nickname row at 4 to the
        /// "lbl_optional" placeholder. Entering a new account number therefore discards any
        /// nickname entered before.
        /// </summary>
        private void ReceiveAccountNumberMessage(AccountNumberMessage obj)
        {
            var accountNumberRow = new NameValueRowViewModel(EditAccountNumber, StringServices.LocalizedString("lbl_account_number"),
                obj.AccountNumber, enabled: true, image: Image.Shield);
            TransferInfo.AddOrUpdateValue(accountNumberRow, (int)RowType.AccountNumber);

            var nickname = new NameValueRowViewModel(EditNickname, StringServices.LocalizedString("lbl_nickname"),
                StringServices.LocalizedString("lbl_optional"), enabled: true, image: Image.Pencil);
            TransferInfo.AddOrUpdateValue(nickname, (int)RowType.Nickname);
        }

        /// <summary>
        /// Replaces the nickname row at 4, keeping EditNickname as its tap action.
        /// </summary>
        private void ReceiveNicknameMessage(NicknameMessage obj)
        {
            var nickname = new NameValueRowViewModel(EditNickname, StringServices.LocalizedString("lbl_nickname"),
                obj.Nickname, enabled: true, image: Image.Pencil);
            TransferInfo.AddOrUpdateValue(nickname, (int)RowType.Nickname);
        }

        /// <summary>
        /// Writes the member number row at position 1, the slot the bank layout uses for the
        /// routing number.
        /// </summary>
        private void ReceiveMembershipAccountNumberMessage(MembershipAccountNumberMessage obj)
        {
            var membershipAccountNumber = new NameValueRowViewModel(EditMembershipAccountNumber, StringServices.LocalizedString("lbl_member_number"),
                obj.MembershipAccountNumber, enabled: true, image: Image.Shield);
            TransferInfo.AddOrUpdateValue(membershipAccountNumber, (int)MemberAccountRowType.MembershipAccountNumber);
        }

        /// <summary>
        /// Writes the last name row at position 2, the slot the bank layout uses for the bank name.
        /// </summary>
        private void ReceiveLastNameMessage(LastNameMessage obj)
        {
            var lastname = new NameValueRowViewModel(EditLastName, StringServices.LocalizedString("lbl_last_name"),
                obj.LastName, enabled: true, image: Image.Person);
            TransferInfo.AddOrUpdateValue(lastname, (int)MemberAccountRowType.LastName);
        }

        #endregion

    }
}
