/*
 * Takes an amount the user enters to confirm a deposit to a payee and posts it to the transfer
 * service for verification. On success it notifies the accounts repository that accounts were
 * updated and opens a success screen. The payee id must come through Prepare before Complete runs,
 * and Value feeds both the request and the enabled state of the complete command. When a
 * SuccessClosedMessage arrives, this view model closes itself; Dispose releases that subscription.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.VerifyDeposit;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using static SelvaVan.Core.Utilities.Load;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    [Analytics("Transfer - Confirm Deposit Two", "Transfer")]
    public class ConfirmDepositViewModel : LoadableViewModel, IFieldEntryViewModel<decimal>, IFormViewModel, IMvxViewModel<ConfirmDepositParameters>
    {
        protected readonly IMvxMessenger Messenger;

        /// <summary>
        /// Kept so Dispose can unsubscribe the SuccessClosedMessage handler registered in the
        /// constructor.
        /// </summary>
        private readonly MvxSubscriptionToken _token;

        private readonly ITransferAccountsRepository _transferAccountsRepository;

        private readonly ITransferService _transferService;

        private string _payeeId;
        public override string HelpKey => "Transfers_AddTransferConfirm";

        private string _header;

        private string _subheader;

        private AsyncUserCommand _complete;

        private string _hint;

        public string Header { get => _header; set => SetProperty(ref _header, value); }

        public string Subheader { get => _subheader; set => SetProperty(ref _subheader, value); }

        public AsyncUserCommand CompleteUserCommand { get => _complete; set => SetProperty(ref _complete, value); }

        public string Hint { get => _hint; set => SetProperty(ref _hint, value); }

        private decimal _value;

        public decimal Value
        {
            get => _value;
            set
            {
                SetProperty(ref _value, value);
                // A zero amount disables Complete: 0 disables it and 0.12 enables it. This setter
                // uses CompleteUserCommand, so Value must not be assigned before the constructor
                // creates the command.
                CompleteUserCommand.Enabled = value != 0;
            }
        }

        public ConfirmDepositViewModel(ITransferAccountsRepository transferAccountsRepository, ITransferService transferService)
        {
            Messenger = Mvx.Resolve<IMvxMessenger>();
            _transferAccountsRepository = transferAccountsRepository;
            Header = StringServices.LocalizedString("CONFIRM_DEPOSIT");
            Title = StringServices.LocalizedString("CONFIRM_DEPOSIT_TITLE");
            Subheader = StringServices.LocalizedString("Transfers_AddTransferConfirmAmount");
            Hint = StringServices.LocalizedString("Transfers_AddTransferConfirmEntry");
            CompleteUserCommand = new AsyncUserCommand(Complete, StringServices.LocalizedString("WORD_COMPLETE"));
            _token = Messenger.Subscribe<SuccessClosedMessage>(OnSuccessClosedMessage);
            _transferService = transferService;
        }

        public void Prepare(ConfirmDepositParameters parameter)
        {
            // Prepare is the only place the payee id is set, so it must run before Complete or the
            // request carries a null PayeeId.
            _payeeId = parameter.PayeeId;
        }

        public override void Dispose()
        {
            Messenger.Unsubscribe<SuccessClosedMessage>(_token);
            base.Dispose();
        }

        /// <summary>
        /// Reads Value when Complete runs, so the request holds whatever amount is entered at
        /// submit time.
        /// </summary>
        private Request GetRequest() => new Request
        {
            PayeeId = _payeeId,
            AmountToVerify = Value
        };

        private async Task Complete()
        {
            IsLoading = true;
            // Disabled during the call to block repeat submissions. Only a later change to Value
            // turns it back on.
            CompleteUserCommand.Enabled = false;
            var result = await Post(GetRequest()).WithOptions(ProxyOptions.EnabledLoadableProperty(this)).Call(_transferService.VerifyDeposit);
            // Only a successful verification refreshes accounts and navigates; otherwise the
            // method does nothing more.
            if (result.IsSuccess)
            {
                //Success
                await _transferAccountsRepository.NotifyAccountsUpdated().ConfigureAwait(false);
                // The repository is notified first, then the success screen is shown with its
                // localized title.
                await OnSuccess(new SuccessParameters(StringServices.LocalizedString("CONFIRM_DEPOSIT_SUCCESS_TITLE"))).ConfigureAwait(false);
                IsLoading = false;
            }
        }

        private async Task OnSuccess(SuccessParameters param)
        {
            await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(param).ConfigureAwait(false);
        }

        private void OnSuccessClosedMessage(SuccessClosedMessage msg)
        {
            // Runs the close on a separate task, so the message handler returns without awaiting
            // navigation, and the bool result is discarded.
            Task.Run(CloseLogout);
        }

        private async Task<bool> CloseLogout()
        {
            return await _navigationService.Close(this).ConfigureAwait(false);
        }
    }
}
