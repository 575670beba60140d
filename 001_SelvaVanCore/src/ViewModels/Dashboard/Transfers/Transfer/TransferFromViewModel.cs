/*
 * Drives the first step of a transfer, where the user picks the source account. Initialize asks
 * the transfer service for source accounts, sorts them by account type into up to three sections
 * and adds those to Options. Picking a cell stores the chosen account on the shared
 * TransferContainer.Current, enables the complete command and sets progress. DoNext then moves on
 * to the destination-account step.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    [Analytics("Transfer - From", "Transfer")]
    public class TransferFromViewModel : TransferWorkflowViewModel, ILoadableViewModel, IMultipleChoiceSectionViewModel<TransferAccountInfoViewModel>
    {
        #region Fields
        private readonly ITransferService transferService;
        /// <summary>
        /// Starts as an empty collection so that Initialize can add sections straight away; the
        /// bound view sees no items until loading succeeds.
        /// </summary>
        private ObservableCollection<SectionViewModel<TransferAccountInfoViewModel>> options = new ObservableCollection<SectionViewModel<TransferAccountInfoViewModel>>();
        private bool isLoading;
        #endregion

        #region Constructors
        public TransferFromViewModel(ITransferService transferService)
        {
            this.transferService = transferService;

            Title = StringServices.LocalizedString("Transfer_Title");
            Subheader = StringServices.LocalizedString("Transfer_Selection_From_Subheader");
            InitialProgress = 1;
            Header = StringServices.LocalizedString("Transfer_Selection_Header");
        }
        #endregion

        #region Properties
        public override string HelpKey
        {
            get { return "from"; }
        }

        public ICommand CellSelectedCommand
        {
            // A new command is built on each read; it hands the tapped option to CellSelected.
            get { return new MvxCommand<TransferAccountInfoViewModel>((option) => CellSelected(option)); }
        }

        public ObservableCollection<SectionViewModel<TransferAccountInfoViewModel>> Options
        {
            get { return options; }
            set
            {
                SetProperty(ref options, value, "Options");
            }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                SetProperty(ref isLoading, value, "IsLoading");
            }
        }
        #endregion

        #region Methods
        private void CellSelected(TransferAccountInfoViewModel option)
        {
            // The complete command is enabled only after a source account has been chosen.
            CompleteUserCommand.Enabled = true;

            Progress = 1;

            // The choice is kept on the shared TransferContainer.Current rather than on this view
            // model, so it stays in place after navigation.
            TransferContainer.Current.FromAccount = option.TransferAccountInfo;

            Options.SelectItem(option);
            Options.DeselectAll();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // This step hides the cancel command.
            CancelUserCommand.Hidden = true;

            // FromAccounts is called through the Load helper, with this view model passed as the
            // loadable target. If the call fails, nothing is added and Options stays empty.
            var result = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(transferService.FromAccounts);

            if (result.IsSuccess)
            {
                var accounts = new ObservableCollection<TransferAccountInfoViewModel>();
                var bank = new ObservableCollection<TransferAccountInfoViewModel>();
                var nonBank = new ObservableCollection<TransferAccountInfoViewModel>();

                // The switch has no default branch, so accounts of any type it does not list are
                // left out.
                foreach(var account in result.Value.Accounts)
                {
                    switch (account.AccountType) {
                        case TransferAccountType.DepositAccount:
                        case TransferAccountType.LoanAccount:
                            // Example: Description "Checking", AccountId "1234" and Balance 1500.5
                            // give the title "Checking - 1234 " (with a trailing space) and
                            // "$1,500.50", since C2 in US English means currency with two
                            // decimals.
                            accounts.Add(new TransferAccountInfoViewModel(account, account.Description + " - " + account.AccountId + " ", account.Balance.ToString("C2", Constants.Culture.USEnglish)));
                            break;
                        case TransferAccountType.CardAccount:
                            // Card accounts show only the last four digits of the account number
                            // and have no balance text.
                            bank.Add(new TransferAccountInfoViewModel(account, account.Description + " - " + account.AccountNumber.LastFour() + " ", null));
                            break;
                        case TransferAccountType.ExternalAccount:
                            // External accounts use the four-argument constructor, which takes the
                            // full name first.
                            nonBank.Add(new TransferAccountInfoViewModel(account, account.FullName, account.Description + " - " + account.AccountId + " ", account.Balance.ToString("C2", Constants.Culture.USEnglish)));
                            break;
                    }

                }

                // Sections are added in a fixed order: deposit and loan accounts with no heading,
                // then external accounts, then cards. A group with no accounts gets no section.
                if (accounts.Count > 0)
                {
                    Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(
                        items: accounts,
                        sectionName: "",
                        parent: this));
                }

                if (nonBank.Count > 0)
                {
                    Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(
                        items: nonBank,
                        sectionName: StringServices.LocalizedString("Transfer_Selection_Header_NonBank"),
                        parent: this));
                }

                if (bank.Count > 0)
                {
                    Options.Add(new SectionViewModel<TransferAccountInfoViewModel>(
                        items: bank,
                        sectionName: StringServices.LocalizedString("Transfer_Selection_Header_Bank"),
                        parent: this));
                }
            }
        }

        protected async override Task DoNext()
        {
            // HintNext is passed along with the navigation to the destination-account step.
            await _navigationService.Navigate<TransferToViewModel>(HintNext);
        }
        #endregion
    }
}
