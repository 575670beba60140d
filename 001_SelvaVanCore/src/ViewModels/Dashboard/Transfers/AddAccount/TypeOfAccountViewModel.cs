/*
 * Shows a choice of three account types while adding a transfer account, and routes the workflow
 * by the one picked. The constructor fills the options and screen texts and starts with completion
 * disabled. Tapping a row marks it selected, stores its type on the shared
 * AddTransferAccountContainer.Current and enables completion. DoNext then reads the selected row
 * back from Options to choose the next screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
	[Analytics("Transfer - Add Account", "Transfer")]
    public class TypeOfAccountViewModel : TransferWorkflowViewModel, IMultipleChoiceViewModel<AccountTypeOptionViewModel>
    {
        private ObservableCollection<AccountTypeOptionViewModel> options;
        public TypeOfAccountViewModel()
        {
            // Order here is display order; each row pairs a localized label with the AccountType
            // that later drives navigation.
            Options = new ObservableCollection<AccountTypeOptionViewModel>
            {
                new AccountTypeOptionViewModel {Name = StringServices.LocalizedString(Values.Checking_AccountTypeOption), AccountType = AccountType.Checking},
                new AccountTypeOptionViewModel {Name = StringServices.LocalizedString(Values.Savings_AccountTypeOption), AccountType = AccountType.Savings},
                new AccountTypeOptionViewModel {Name = StringServices.LocalizedString(Values.Membership_AccountTypeOption), AccountType = AccountType.AldevoMember}
            };

            Title = StringServices.LocalizedString(Strings.TransferNicknameAndType_Title);
            Subheader = StringServices.LocalizedString(Values.TransferAccountNickname_TransferTypeSubheader);
            CancelUserCommand.Hidden = true;
            Header = StringServices.LocalizedString(Strings.TransferAccount_ChooseType);
            // Stays disabled until CellSelectedCommand runs, so DoNext is not reachable before a
            // row is chosen.
            CompleteUserCommand.Enabled = false;
        }

        public ObservableCollection<AccountTypeOptionViewModel> Options
        {
            get
            {
                return options;
            }
            set
            {
                SetProperty(ref options, value);
            }
        }

        protected override async Task DoNext()
        {
            // GetSelectedItem is read without a null check, so this assumes an option is selected;
            // CompleteUserCommand is only enabled once a cell is tapped.
            if (Options.GetSelectedItem().AccountType == AccountType.AldevoMember)
            {
	            // Membership accounts go to the account-number step; the return keeps them from
	            // also reaching the disclaimer navigation below.
	            await NavigateTo<MembershipAccountNumberViewModel>(HintNext);
	            return;
            }
			// Checking and Savings both fall through to the disclaimer screen.
			await NavigateTo<ExternalTransferAccountDisclaimerViewModel>(HintNext);
		}

        /// <summary>
        /// Expression-bodied, so each read of this property creates a new MvxCommand instance.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxCommand<AccountTypeOptionViewModel>(o =>
        {
            Options.SelectItem(o);

            // Writes to the static shared container rather than this view model, so the choice
            // outlives this screen.
            AddTransferAccountContainer.Current.AccountType = o.AccountType;
            CompleteUserCommand.Enabled = true;
            Progress = WorkflowProgress.Step2Of2;
        });
    }

    /// <summary>
    /// Row for one account type choice; the list marks it chosen through Selected.
    /// </summary>
    public class AccountTypeOptionViewModel : RowViewModel, IOptionViewModel
    {
        /// <summary>
        /// A plain field rather than a property, so changing it raises no SetProperty change
        /// notification.
        /// </summary>
        public AccountType AccountType;
        public AccountTypeOptionViewModel() : base()
        {

        }
        private string name;

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
    }

    /// <summary>
    /// Carries a nickname and payee id together; both are public fields and can be reassigned after
    /// construction.
    /// </summary>
    public class TransferAccountNicknameParameters
    {
        public string Nickname;
        public string PayeeId;

        public TransferAccountNicknameParameters(string nickname, string payeeId)
        {
            Nickname = nickname;
            PayeeId = payeeId;
        }
    }
}
