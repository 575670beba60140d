/*
 * Amount step of the mobile deposit workflow. The view binds the entered amount to Value, and its
 * setter drives the Next button, the invalid flag, the progress bar and the shared deposit
 * container. Next then moves on to the deposit-to step. The amount is written to
 * DepositContainer.Current, so that container must exist before this step is used.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    using System;
    using System.Threading.Tasks;
    using MvvmCross.Plugins.Messenger;
    using Services;

    [Analytics("Mobile Deposit - Amount", "Deposit")]
    public class DepositAmountViewModel : DepositWorkflowViewModel
        , IFieldEntryViewModel<decimal>
    {
        public DepositAmountViewModel()
        {
            this.Title = StringServices.LocalizedString("FormTitle");
            this.Header = StringServices.LocalizedString("Select amount");
            this.CancelUserCommand.Hidden = false;
            this.Progress = 8;
            this.Subheader = StringServices.LocalizedString("Enter the amount to be deposited Tap the Next button to continue.");
            this.Hint = StringServices.LocalizedString("$0.00");
        }

        public bool InvalidAmount
        {
            get { return this.invalidAmount; }
            set { this.SetProperty(ref this.invalidAmount, value); }
        }
        bool invalidAmount;

        public decimal Value
        {
            get { return this.value; }
            set
            {
                // SetProperty returns false when the value is unchanged, so re-entering the same
                // amount keeps it valid and leaves Next enabled for any non-zero amount, as
                // before.
                if (this.SetProperty(ref this.value, value))
                {
                    // A zero amount disables Next. For example, entering 25.00 enables Next, sets
                    // progress to 39 and stores 25.00 in the container, which then publishes it to
                    // the review screen. Clearing the amount back to 0 returns progress to 8.
                    this.CompleteUserCommand.Enabled = value != decimal.Zero;
                    this.InvalidAmount = false;
                    this.Progress = value == decimal.Zero ? 8 : 39;
                    DepositContainer.Current.DepositAmount = value;
                }
                else
                {
                    this.InvalidAmount = false;
                    this.CompleteUserCommand.Enabled = value != decimal.Zero;
                }
            }
        }
        decimal value;

        public string Hint
        {
            get { return this.hint; }
            private set { this.SetProperty(ref this.hint, value); }
        }
        string hint;

        protected override async Task DoNext()
        {
            await this.NavigateTo<DepositToViewModel>(WorkflowViewModel.HintNext);
        }
    }
}
