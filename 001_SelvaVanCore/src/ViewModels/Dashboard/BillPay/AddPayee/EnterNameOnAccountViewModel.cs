/*
 * Collects the account holder's name as one step of the add-payee workflow. A non-blank entry
 * enables completion, and the entry is checked against a blacklist before it is stored in the
 * shared AddPayeeContainer.Current. The step then moves forward to account number entry, or back
 * to payee address entry after clearing its review row.
 */
using System.Threading.Tasks;

using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
    [Analytics("Bill Pay - Account Holder Name", "Bill Pay")]
    public class EnterNameOnAccountViewModel : BillPayWorkflowViewModel, IFieldEntryViewModel<string>
    {
        private static readonly int CurrentStep = 1;

        private string _nameOnAccount;

        public EnterNameOnAccountViewModel()
        {
            // The starting progress is this step's fraction of the total steps.
            InitialProgress = (double)CurrentStep / ReviewAddPayeeViewModel.TotalSteps;

            Title = StringServices.LocalizedString("EnterNameOnAccountTitle");
            Subheader = StringServices.LocalizedString("EnterNameOnAccount");
            Header = StringServices.LocalizedString("PayeeNameOnAccount");
        }

        public string Hint => FormStrings.NoSpecialCharacters;

        public string NameOnAccount
        {
            get { return _nameOnAccount; }
            set
            {
                SetProperty(ref _nameOnAccount, value);
                // Whitespace-only text counts as empty, so it keeps completion disabled.
                CompleteUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Exposes NameOnAccount through the generic field-entry interface, so setting it also
        /// updates the command state.
        /// </summary>
        public string Value
        {
            get { return NameOnAccount; }
            set { NameOnAccount = value; }
        }

        protected override async Task DoPreviousAsync()
        {
            // Clears the NameOnAccount row on the review screen before going back.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewAddPayeeViewModel.RowType.NameOnAccount));
            await NavigateTo<EnterPayeeAddressViewModel>(HintPrevious);
        }

        protected override async Task DoNext()
        {
            // check for valid input against blacklist
            if (this.HasBlacklist().Item1)
                return;

            // Runs only when the blacklist check finds no match.
            AddPayeeContainer.Current.PayeeNameOnAccount = NameOnAccount;

            await NavigateTo<EnterAccountNumberViewModel>(HintNext);
            // Progress is set after navigation, using the AccountNumber row's numeric value as the
            // offset.
            Progress = InitialProgress + (double)ReviewAddPayeeViewModel.RowType.AccountNumber / ReviewAddPayeeViewModel.TotalSteps;
        }
    }
}
