/*
 * Collects a membership account number in a four-step add-account workflow. Going back publishes a
 * ClearReviewMessage and returns to TypeOfAccountViewModel. Going forward, if the HasBlacklist
 * check passes, the number is stored in the shared AddTransferAccountContainer and the view moves
 * to LastNameViewModel.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    [Analytics("Transfer - Member Number", "Transfer")]
    public class MembershipAccountNumberViewModel : TransferWorkflowViewModel, IFieldEntryViewModel<string>
    {
        /// <summary>
        /// Steps in the membership branch of the add-account workflow: account type, member
        /// number, last name and review.
        /// </summary>
        const float step = 4f;

        string _membershipAccountNumber;
        public string MembershipAccountNumber
        {
            get => _membershipAccountNumber;
            set
            {
                // The value is stored before the command state is updated; whitespace-only input
                // such as "  " counts as blank and disables the command.
                SetProperty(ref _membershipAccountNumber, value);
                if (string.IsNullOrWhiteSpace(value))
                    CompleteUserCommand.Enabled = false;
                else
                    CompleteUserCommand.Enabled = true;
            }
        }

        string _hint;
        public string Hint
        {
            get => _hint;
            set => SetProperty(ref _hint, value);
        }

        public MembershipAccountNumberViewModel()
        {
            Title = StringServices.LocalizedString(StringConstants.AddAccountMembershipAccountNumberTitle);
            Subheader = StringServices.LocalizedString(StringConstants.AddAccountMembershipAccountNumberSubtitle);
            Header = StringServices.LocalizedString(StringConstants.AddAccountMembershipAccountNumberPrompt);
            // Starting at step 2 of 4 gives an initial progress of 0.5.
            InitialProgress = 2f / step;
        }

        protected override async Task DoPreviousAsync()
        {
            _messengerService.Publish(new ClearReviewMessage(this, 1, -1));
            await NavigateTo<TypeOfAccountViewModel>(HintPrevious);
        }

        protected override async Task DoNext()
        {
            // Only Item1 of the result is checked; when it is true, nothing is stored and the view
            // does not navigate.
            if (!this.HasBlacklist().Item1)
            {
                AddTransferAccountContainer.Current.MembershipAccountNumber = MembershipAccountNumber;
                // Progress becomes 0.75 (3 of 4) once the number is accepted.
                Progress = 3f / step;
                await NavigateTo<LastNameViewModel>(HintNext);
            }
        }

        /// <summary>
        /// Value goes through MembershipAccountNumber, so setting it also updates the command's
        /// enabled state.
        /// </summary>
        public string Value { get => MembershipAccountNumber; set => MembershipAccountNumber = value; }
    }
}
