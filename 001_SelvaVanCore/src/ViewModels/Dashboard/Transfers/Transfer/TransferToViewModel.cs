/*
 * Runs the step of a transfer workflow where the user picks the destination account. On load, it
 * posts the already chosen source account to the transfer service, drops that source from the
 * returned list, and groups the rest into titled sections. Picking an available row makes it the
 * only selection, stores it on the shared TransferContainer and enables the continue command.
 * Going forward either opens a member screen for share accounts or fetches transfer dates and
 * routes by what they allow. Steps share state through TransferContainer.Current, and FromAccount
 * must be set before Initialize runs because its AccountId is read there.
 */
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core.Models.API.Transfer;
using TransferAccountInfo = SelvaVan.Core.Models.API.Transfer.Accounts.TransferAccountInfo;
using TransferDates = SelvaVan.Core.Models.API.Transfer.TransferDates;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    [Analytics("Transfer - To", "Transfer")]
    public class TransferToViewModel : TransferWorkflowViewModel, ILoadableViewModel, IMultipleChoiceSectionViewModel<TransferAccountInfoViewModel>
    {
        private readonly ITransferService _transferService;

        public TransferToViewModel(ITransferService transferService)
        {
            _transferService = transferService;
            Title = StringServices.LocalizedString("FromTitle");
            Header = StringServices.LocalizedString("TransferChooseAccountHeader");
            Subheader = StringServices.LocalizedString(StringTable.Empty);
            // Starts the progress bar halfway; choosing a row raises it to 0.75.
            InitialProgress = 0.5f;
        }

        #region ILoadableViewModel Overrides

        public override async Task Initialize()
        {
            await base.Initialize();

            var toAccountsResponse = await Load
                .Post<TransferAccountInfo>(TransferContainer.Current.FromAccount)
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_transferService.ToAccounts);

            // On a failed response the method returns early, so Options stays empty and nothing
            // can be selected.
            if (!toAccountsResponse.IsSuccess)
                return;

            var membershipAccounts = new List<TransferAccountInfoViewModel>();
            var creditAccounts = new List<TransferAccountInfoViewModel>();
            var loanAccounts = new List<TransferAccountInfoViewModel>();
            var otherAccounts = new List<TransferAccountInfoViewModel>();

            foreach (var account in toAccountsResponse.Value.Accounts)
            {
                // Rows with the same AccountId as the source are skipped, so money can't be sent
                // back to the account it leaves.
                if (TransferContainer.Current.FromAccount.AccountId.Equals(account.AccountId))
                    continue;
                
                // Account types other than these four match no case and are not shown. Membership
                // and credit rows show the balance as US currency, so 1234.5 becomes "$1,234.50".
                // Loan rows show only the last four digits of the account number, and share rows
                // show only the description.
                switch (account.AccountType)
                {
                    case TransferAccountType.Membership:
                        membershipAccounts.Add(new TransferAccountInfoViewModel(account, account.Description + " " + account.AccountId, account.Balance.ToString("C", Culture.USEnglish)));
                        break;
                    case TransferAccountType.Credit:
                        creditAccounts.Add(new TransferAccountInfoViewModel(account, account.FullName, account.Description + " " + account.AccountId, account.Balance.ToString("C", Culture.USEnglish)));
                        break;
                    case TransferAccountType.Loan:
                        loanAccounts.Add(new TransferAccountInfoViewModel(account, account.Description + " " + account.AccountNumber.LastFour()));
                        break;
                    case TransferAccountType.Share:
                        otherAccounts.Add(new TransferAccountInfoViewModel(account, account.Description));
                        break;
                }
            }

            // Sections are added in a fixed order (membership, credit, loans, other), and only
            // when they have rows; the membership section has an empty title.
            if(membershipAccounts.Count > 0)
                Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(membershipAccounts, "", this));
            if (creditAccounts.Count > 0)
                Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(creditAccounts, StringServices.LocalizedString("Credit"), this));
            if (loanAccounts.Count > 0)
                Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(loanAccounts, StringServices.LocalizedString("Loans"), this));
            if (otherAccounts.Count > 0)
                Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(otherAccounts, StringServices.LocalizedString("Other"), this));

            // Notifies bindings of Options as a whole once every section is in place.
            RaisePropertyChanged(nameof(Options));
        }

        #endregion // ILoadableViewModel Overrides

        #region CellSelectedCommand

        /// <summary>
        /// Exposes the row command under the cell name, so both bindings run the same logic.
        /// </summary>
        public ICommand CellSelectedCommand => RowSelectedCommand;

        #endregion // CellSelectedCommand

        #region Properies

        /// <summary>
        /// A new command is built on every read. Rows that are not available only show an alert and
        /// leave the selection, progress and container unchanged; the alert uses the server's
        /// message when one exists, otherwise the localized text.
        /// </summary>
        public ICommand RowSelectedCommand => new MvxCommand<TransferAccountInfoViewModel>(accountVM =>
        {
            var isAvailable = accountVM.IsAvailable;

            if (isAvailable)
            {
                // Clearing every section before selecting keeps at most one destination selected
                // across all sections.
                Options.DeselectAll();

                Options.SelectItem(accountVM);

                Progress = 0.75f;

                CompleteUserCommand.Enabled = true;

                TransferContainer.Current.ToAccount = accountVM.TransferAccountInfo;
            }
            else
            {
                MvvmCross.Platform.Mvx.Resolve<IAlertService>()
                .AlertAsync(StringServices.LocalizedString("TransferAccountsUnavailableMessage"),
                    accountVM.TransferAccountInfo.Message?.Message ?? StringServices.LocalizedString("TransferAccountsUnavailableMessage"),
                    allowSoftDismiss: false);
            }
        });

        private ObservableCollection<SectionViewModel<TransferAccountInfoViewModel>> _options = new ObservableCollection<SectionViewModel<TransferAccountInfoViewModel>>();
        public ObservableCollection<SectionViewModel<TransferAccountInfoViewModel>> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        /// <summary>
        /// Built fresh on each read from the current source and the selected destination; it is
        /// read only in DoNext, after a row has been chosen.
        /// </summary>
        private TransferDates.Request TransferDatesRequest
        {
            get
            {
                return new TransferDates.Request()
                {
                    SourceAccountInfo = TransferContainer.Current.FromAccount,
                    DestinationAccountInfo = Options.GetSelectedItem().TransferAccountInfo
                };
            }
        }

        #endregion // Properties

        #region Navigation

        protected override async Task DoPreviousAsync()
        {
            var fromAccount = TransferContainer.Current.FromAccount;

            // Publishing this message clears later workflow state, so the source account is saved
            // first and put back afterwards; going back then still shows the user's earlier
            // choice.
            _messengerService.Publish(new ClearReviewMessage(this, 0, -1));

            TransferContainer.Current.FromAccount = fromAccount;

            await _navigationService.Navigate<TransferFromViewModel>(WorkflowViewModel.HintPrevious);
        }

        protected override async Task DoNext()
        {
            // Share destinations skip the dates call and go straight to the member screen.
            if (Options.GetSelectedItem().TransferAccountInfo.AccountType == TransferAccountType.Share)
            {
                await _navigationService.Navigate<TransferToMemberViewModel>(WorkflowViewModel.HintNext);
                CompleteUserCommand.Enabled = true;
                return;
            }

            var transferDatesResponse = await Load
                .Post<TransferDates.Request>(TransferDatesRequest)
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_transferService.TransferDates);

            if (!transferDatesResponse.IsSuccess)
                return;

            var dateInfo = transferDatesResponse.Value.DateInfo;
            // Stored on the container so later steps can read the date rules without fetching them
            // again.
            TransferContainer.Current.DateInfo = dateInfo;

            // Immediate-only is checked first, so it wins even if prior-year contributions are
            // also allowed. In that case the withdraw date is fixed to today and date picking is
            // skipped.
            if (dateInfo.IsImmediateOnly)
            {
                TransferContainer.Current.WithdrawDate = DateTime.Today;
                await _navigationService.Navigate<TransferAmountViewModel>(WorkflowViewModel.HintNext);
            }
            else if (dateInfo.IsPriorYearAvailable)
            {
                // Both remaining balances are passed so the next screen can offer either
                // contribution year.
                var parameters = new IRAContributionYearParameters(dateInfo.PriorYearRemainingBalance, dateInfo.CurrentYearRemainingBalance);
                await _navigationService.Navigate<IRAContributionYearViewModel, IRAContributionYearParameters>(parameters, WorkflowViewModel.HintNext);
            }
            else
            {
                await _navigationService.Navigate<TransferDateViewModel>(WorkflowViewModel.HintNext);
            }

            // Re-enables continue once navigation returns, matching the share branch above.
            CompleteUserCommand.Enabled = true;
        }

        #endregion // Navigation
    }
}
