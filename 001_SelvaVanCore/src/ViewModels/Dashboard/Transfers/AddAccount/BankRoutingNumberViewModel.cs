/*
 * Collects a bank routing number as one step of the add-transfer-account workflow and checks it
 * with the transfer service before moving on. Each time the entry reaches exactly nine characters,
 * the RoutingNumber setter starts a delayed validation and cancels the previous one through the
 * shared cancellation source. Any other length cancels that validation and disables continuing. A
 * successful check shows the returned info as the hint, records the number and institution in the
 * shared AddTransferAccountContainer, and enables the complete command. DoNext then navigates to
 * the account-number step, either at once or after the pending validation finishes.
 */
using Conditions;
using MvvmCross.Platform;
using System;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Services.API.Transfer;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    [Analytics("Transfer - Add Routing Number", "Transfer")]
    public class BankRoutingNumberViewModel : TransferWorkflowViewModel, ILoadableViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
        private const int requiredLength = 9;
        private readonly ITransferService _transferService;
        private readonly string _invalidRoutingMessage = StringServices.LocalizedString("InvalidRouting");
        /// <summary>
        /// Belongs to the most recent validation, so only the newest routing number can update the
        /// hint or the container.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Null until a nine-character number has been entered; DoNext inspects it to decide
        /// whether to wait or navigate.
        /// </summary>
        private Task<Result> _validationTask;

        public BankRoutingNumberViewModel(ITransferService transferService)
        {
            _transferService = transferService;

            Title = StringServices.LocalizedString("AddAccount");
            Header = StringServices.LocalizedString("AddAccountRoutingHeader");
            Subheader = StringServices.LocalizedString("AddAccountRoutingSubHeader");
            InitialProgress = 0.18f;
            Hint = _invalidRoutingMessage;
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        private string _routingNumber;
        public string RoutingNumber
        {
            get { return _routingNumber; }
            set
            {
                SetProperty(ref _routingNumber, value);

                // For example, typing the ninth digit starts validation, while deleting one back
                // to eight cancels it and restores the invalid-routing hint.
                if (value.Length == requiredLength)
                {
                    _validationTask = LoadValidationTaskAsync(value);
                }
                else
                {
                    _cancellationTokenSource?.Cancel();
                    Hint = _invalidRoutingMessage;
                    Progress = InitialProgress;
                    CompleteUserCommand.Enabled = false;
                }
            }
        }

        public string Value
        {
            get { return RoutingNumber; }
            set { RoutingNumber = value; }
        }

        private string _hint;
        public string Hint
        {
            get { return _hint; }
            private set { SetProperty(ref _hint, value); }
        }

        public int CharacterLimit => requiredLength;

        public override void Start()
        {
            base.Start();
        }

        protected override async Task DoPreviousAsync()
        {
            _messengerService.Publish(new ClearReviewMessage(this, 1, -1));
            await _navigationService.Navigate<TypeOfAccountViewModel>();
        }

        protected override async Task DoNext()
        {
            if (this.HasBlacklist().Item1)
            {
                return;
            }

            if (_validationTask == null)
            {
                return;
            }

            // While validation is still running, shows loading and leaves navigation to
            // SetValuesAsync once the task completes.
            if (!_validationTask.IsCompleted)
            {
                IsLoading = true;
                _validationTask.ContinueWith(SetValuesAsync);
                return;
            }

            if (!_validationTask.Result.IsSuccess)
            {
                return;
            }

            await NavigateTo<BankAccountNumberViewModel>(HintNext);
        }

        private async Task<Result> LoadValidationTaskAsync(string routingNumber)
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            var cancel = _cancellationTokenSource.Token;

            try
            {
                // Waits 900 milliseconds so that rapid edits that restart validation cancel this
                // one before the service is called; the check below handles the swallowed
                // cancellation.
                await Task.Delay(90 * 10, cancel);
            }
            catch (OperationCanceledException)
            {
            }

            if (cancel.IsCancellationRequested)
            {
                return Result.Cancelled;
            }

            var result = await Load
                    .Get()
                    .WithCancellationEnabled(cancel)
                    .Call<string, StringResponse>(_transferService.ValidateRouting, routingNumber);

            // Checked again after the call so that a response for a number since replaced or
            // shortened never overwrites newer state.
            if (cancel.IsCancellationRequested)
            {
                return Result.Cancelled;
            }

            if (result.IsSuccess)
            {
                Hint = result.Value.Info;
                // Later workflow steps read the routing number and institution name from this
                // shared container.
                AddTransferAccountContainer.Current.RoutingNumber = routingNumber;
                AddTransferAccountContainer.Current.InstitutionName = Hint;
                CompleteUserCommand.Enabled = true;
            }
            else
            {
                CompleteUserCommand.Enabled = false;
            }

            return result;
        }

        private async Task SetValuesAsync(Task<Result> routingTask)
        {
            IsLoading = false;
            // Navigation proceeds only if the stored validation result is successful; loading is
            // cleared either way.
            if (!_validationTask.Result.IsSuccess)
            {
                return;
            }

            await NavigateTo<BankAccountNumberViewModel>(HintNext);
        }
    }
}
