/*
 * Drives the account-number step of adding a bill-pay payee. Going forward, the entered number
 * passes a blacklist check, is stored in the shared add-payee container, and the flow moves to the
 * phone-number step. Going back clears the account-number row on the review screen and returns to
 * the name-on-account step.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
    [Analytics("Bill Pay - Account Number", "Bill Pay")]
    public class EnterAccountNumberViewModel : BillPayWorkflowViewModel, IFieldEntryViewModel<string>
    {
        private static readonly int TotalSteps = ReviewAddPayeeViewModel.TotalSteps;

        public EnterAccountNumberViewModel()
        {
            InitialProgress = (double)TotalSteps / ReviewAddPayeeViewModel.TotalSteps;

            Hint = StringServices.LocalizedString("Account Number");
            Subheader = StringServices.LocalizedString("What's your account number?");
            Header = StringServices.LocalizedString("What's your new payee's account number?");
            Title = StringServices.LocalizedString("Add New Payee");
        }

        #region Properties

        private string _Hint;
        public string Hint
        {
            get { return _Hint; }
            set { SetProperty(ref _Hint, value); }
        }

        private string _AccountNumber;
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                SetProperty(ref _AccountNumber, value);

                // Completion is enabled only for non-blank input, so an empty or whitespace-only
                // entry such as "  " disables it.
                CompleteUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);

                RaisePropertyChanged(nameof(AccountNumber));
            }
        }

        /// <summary>
        /// Generic field-entry code reads and writes through AccountNumber, so it gets the same
        /// command enabling.
        /// </summary>
        public string Value
        {
            get => AccountNumber;
            set => AccountNumber = value;
        }
        #endregion

        #region Navigation

        protected override async Task DoPreviousAsync()
        {
            // Clears the review screen's account-number row before leaving this step.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewAddPayeeViewModel.RowType.AccountNumber));
            await NavigateTo<EnterNameOnAccountViewModel>(HintPrevious);
        }

        protected override async Task DoNext()
        {
            // If the first item of the blacklist result is true, nothing is stored and no
            // navigation happens.
            if (this.HasBlacklist().Item1)
            {
                return;
            }

            // Stored in the shared container before navigating, so later steps can read it.
            AddPayeeContainer.Current.AccountNumber = AccountNumber;

            await NavigateTo<EnterPayeePhoneNumberViewModel>(HintNext);

            // Progress is updated only after navigation finishes, adding four steps' worth of the
            // review flow's total.
            Progress = InitialProgress + 4d / ReviewAddPayeeViewModel.TotalSteps;
        }
        #endregion
    }
}
