/*
 * Drives the account-number step of adding an external transfer account. The constructor sets
 * localized texts, a starting progress of 0.6, and disables completion until a number is entered.
 * Setting the number, directly or through Value, re-enables completion. Going back clears the
 * account-number review row and returns to the routing-number step. Going forward stores the
 * number and finalizes the workflow with a nickname prompt.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    [Analytics("Transfer - Add Account Number", "Transfer")]
    public class BankAccountNumberViewModel : TransferWorkflowViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
        private string _AccountNumber;
        private string _Hint;

        public BankAccountNumberViewModel()
            : base()
        {
            Header = StringServices.LocalizedString("Transfers_Create_New_Transfer_Account");
            Hint = StringServices.LocalizedString("Transfers_Your_Account_Number");
            Subheader = StringServices.LocalizedString("Transfers_External_Account");
            Title = StringServices.LocalizedString("Transfers_External_Title");
            CompleteUserCommand.Enabled = false; //We have to clear this out in case the user opts to go back and make a change.
            InitialProgress = 0.6f;
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                SetProperty(ref _AccountNumber, value);

                // Completion is enabled only for a non-empty number: "1" enables it, "" disables
                // it.
                CompleteUserCommand.Enabled = (value.Length > 0);
            }
        }

        /// <summary>
        /// Value routes through AccountNumber, so edits made via the entry interface also update
        /// completion.
        /// </summary>
        public string Value
        {
            get { return AccountNumber; }
            set { AccountNumber = value; }
        }

        public string Hint
        {
            get { return _Hint; }
            private set
            {
                SetProperty(ref _Hint, value);
            }
        }

        public int CharacterLimit
        {
            get { return 20; }
        }

        protected override async Task DoPreviousAsync()
        {
            // The review row is cleared before navigating back to the routing-number step.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewAddTransferViewModel.RowType.AccountNumber));
            await NavigateTo<BankRoutingNumberViewModel>(HintPrevious);
        }

        protected override Task DoNext()
        {
            // When the first item of HasBlacklist's result is true, nothing is stored and progress
            // stays unchanged.
            if (this.HasBlacklist().Item1) return Task.CompletedTask;
            AddTransferAccountContainer.Current.AccountNumber = AccountNumber;
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("Transfers_Enter_Information_Second_Account_Nickname"), GetType()));
            Progress = 0.9f;
            return Task.CompletedTask;
        }
    }
}
