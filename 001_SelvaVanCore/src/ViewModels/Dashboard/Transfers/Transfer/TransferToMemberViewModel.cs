/*
 * The screen lets the user choose one of another member's accounts as the transfer destination,
 * reading and writing the shared TransferContainer. Initialize sends the stored destination
 * account to the transfer service and turns each returned account into an option. Choosing a cell
 * stores that account id in the container. DoNext then sends the source, destination and chosen
 * sub-account to fetch date info, and uses the returned flags to pick the next step.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using TransferDates = SelvaVan.Core.Models.API.Transfer.TransferDates;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    [Analytics("Transfer - Member Accounts", "Transfer")]
    public class TransferToMemberViewModel : TransferWorkflowViewModel, ILoadableViewModel, IMultipleChoiceViewModel<TransferAccountInfoViewModel>
    {
        public TransferToMemberViewModel(ITransferService transferService)
        {
            // Progress starts at 30 on this step and becomes 45 after a cell is chosen in
            // OnCellSelected.
            InitialProgress = 30;

            Header = "ModuleTransferTitle".LocalizedString();
            Subheader = "TransferPageTwoSubheader".LocalizedString();
            Title = "ModuleTransferTitle".LocalizedString();

            _transferService = transferService;
        }

        private readonly ITransferService _transferService;

        #region Properties

        private ObservableCollection<TransferAccountInfoViewModel> _options;
        public ObservableCollection<TransferAccountInfoViewModel> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The request body is ToAccount from TransferContainer, so an earlier step must have
            // set it.
            var result = await global::SelvaVan.Core.Utilities.Load.Post(TransferContainer.Current.ToAccount)
                                .WithOptions(global::SelvaVan.Core.Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                                .Call(_transferService.OtherMemberAccounts);

            // If the call fails, Options is not assigned and no options are built.
            if (result.IsSuccess)
            {
                // Each label joins description and id, so description "Savings" with id "123"
                // gives "Savings - 123)".
                Options = new ObservableCollection<TransferAccountInfoViewModel>(result.Value.Accounts.Select(account => new TransferAccountInfoViewModel(account, account.Description + " - " + account.AccountId + ")")).ToList());
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        /// <summary>
        /// A new command object is built each time this property is read.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxCommand<TransferAccountInfoViewModel>(OnCellSelected);

        void OnCellSelected(TransferAccountInfoViewModel transferAccountInfoViewModel)
        {
            Options.SelectItem(transferAccountInfoViewModel);

            Progress = 45;
            CompleteUserCommand.Enabled = true;
            // DoNext's dates request reads this value through transferDatesRequest.
            TransferContainer.Current.ToSubAccountID = transferAccountInfoViewModel.TransferAccountInfo.AccountId;
        }

        /// <summary>
        /// Built fresh on every read, so it carries the container values current at the time DoNext
        /// runs.
        /// </summary>
        private TransferDates.Request transferDatesRequest => new TransferDates.Request
        {
            SourceAccountInfo = TransferContainer.Current.FromAccount,
            DestinationAccountInfo = TransferContainer.Current.ToAccount,
            SubAccountId = TransferContainer.Current.ToSubAccountID
        };

        #endregion

        protected override async Task DoPreviousAsync()
        {
            await BaseViewModel._navigationService.Navigate<TransferToViewModel>(WorkflowViewModel.HintPrevious);
        }

        protected override async Task DoNext()
        {
            var result = await global::SelvaVan.Core.Utilities.Load.Post(transferDatesRequest)
                                      .WithOptions(global::SelvaVan.Core.Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                                      .Call(_transferService.TransferDates);

            // On failure there is no navigation and DateInfo in the container is left unchanged.
            if (result.IsSuccess)
            {
                var dateInfo = result.Value.DateInfo;
                TransferContainer.Current.DateInfo = dateInfo;

                // This check comes first, so if both flags are true the immediate path wins and
                // the withdraw date is set to today's date with no time part.
                if (dateInfo.IsImmediateOnly)
                {
                    TransferContainer.Current.WithdrawDate = System.DateTime.Today;
                    await BaseViewModel._navigationService.Navigate<TransferAmountViewModel>(WorkflowViewModel.HintNext);
                }
                else if (dateInfo.IsPriorYearAvailable)
                {
                    // The prior-year and current-year remaining balances are handed to the
                    // contribution-year step.
                    var contributionYearParameter = new IRAContributionYearParameters(dateInfo.PriorYearRemainingBalance, dateInfo.CurrentYearRemainingBalance);
                    await BaseViewModel._navigationService.Navigate<IRAContributionYearViewModel, IRAContributionYearParameters>(contributionYearParameter, WorkflowViewModel.HintNext);
                }
                else
                {
                    // Any other case goes to the step where the user picks a date.
                    await BaseViewModel._navigationService.Navigate<TransferDateViewModel>(WorkflowViewModel.HintNext);
                }
            }
        }
    }
}
