/*
 * Collects the member's last name in the add-transfer-account workflow. Each change to LastName
 * enables or disables the complete command and re-raises Value, which the field-entry contract
 * exposes. Going back clears the last-name review row and returns to membership account number
 * entry. Going next stores the name in the shared AddTransferAccountContainer.Current and moves on
 * to bank routing, unless HasBlacklist reports a match.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Constants;
	using Extensions;

    [Analytics("Transfer - Member Last Name", "Transfer")]
	public class LastNameViewModel : TransferWorkflowViewModel, IFieldEntryViewModel<string>
    {
        public LastNameViewModel()
        {
            Title = Bootstrap.Strings.Transfer.MemberLastName;
            Header = Bootstrap.Strings.Transfer.WhyDoWeNeed;
            Subheader = Bootstrap.Strings.Transfer.YourLastName;
            InitialProgress = TransfersProgress.MemberLastName;
        }

        public string LastName
        {
            get { return this.lastName; }
            set
            {
                SetProperty(ref this.lastName, value);
                // Null, empty or whitespace-only input such as "  " keeps completion disabled.
                if (string.IsNullOrWhiteSpace(value))
                {
					CompleteUserCommand.Enabled = false;
				}
                else
                {
					CompleteUserCommand.Enabled = true;

				}
                // Value is only an alias of LastName, so bindings on Value are notified by hand
                // here.
                RaisePropertyChanged(nameof(Value));
            }
        }
        private string lastName;


		public string Value
		{
			get { return this.LastName; }
			set { this.LastName = value; }
        }
         

		public string Hint
		{
			get { return hint; }
			set
			{
				SetProperty(ref hint, value);
			}
		}
		private string hint;


		protected override async Task DoPreviousAsync()
		{
			this._messengerService.Publish<ClearReviewMessage>(new ClearReviewMessage(this, (int)ReviewAddTransferViewModel.MemberAccountRowType.LastName));

            await NavigateTo<MembershipAccountNumberViewModel>(WorkflowViewModel.HintPrevious);
		}
        protected override Task DoNext()
        {
            // When Item1 is true, nothing is stored and the workflow stays on this screen; Item2
            // is not read.
            Tuple<bool, string> BLResults = this.HasBlacklist();
            if (!BLResults.Item1)
            {
                AddTransferAccountContainer.Current.LastName = LastName;
				Progress = TransfersProgress.BankRouting;
                ChangePresentation(new FinalizeWorkflowPresentationHint(StringTable.EnterBankRouting, this.GetType()));

			}
            return Task.CompletedTask;
        }
    }
}
