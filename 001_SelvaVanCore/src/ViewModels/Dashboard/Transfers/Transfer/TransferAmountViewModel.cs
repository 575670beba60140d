/*
 * Collects the amount for one step of the transfer workflow. Each new value is written to the
 * shared TransferContainer.Current, which publishes it for the review screen. The value is also
 * checked against the container's maximum to enable or disable completion and to set the hint.
 * Going back clears review rows from the amount onward and picks the previous step by the date
 * rules, while going forward asks the presentation layer to finalize toward the review screen.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    [Analytics("Transfer - Amount", "Transfer")]
    public class TransferAmountViewModel : TransferWorkflowViewModel, IFieldEntryViewModel<decimal>
    {
        public TransferAmountViewModel()
        {
            Title = StringServices.LocalizedString("TransferTitle");

            InitialProgress = 0.2f;
            Header = StringServices.LocalizedString("HowMuch");
            Subheader = StringServices.LocalizedString("EnterATransferAmount");
        }

        public override string HelpKey
        {
            get { return "enter-transfer-amount"; }
        }

        private decimal _transferAmount;
        private string _hint;

        public decimal Value
        {
            get { return _transferAmount; }
            set
            {
                // SetProperty returns false for an unchanged value, so repeating the same amount
                // neither updates the container nor re-validates.
                if (!SetProperty(ref _transferAmount, value)) return;
                TransferContainer.Current.TransferAmount = value;

                // The upper bound is inclusive: with a maximum of 500, an amount of 500 enables
                // completion, while 600 or 0 disables it and shows the hint. Throws if no
                // container is current.
                if (value <= decimal.Zero || value > TransferContainer.Current.MaxTransferAmount)
                {
                    CompleteUserCommand.Enabled = false;
                    Hint = _invalidAmountHint;
                }
                else
                {
                    // Progress is only raised here; an invalid entry later leaves it at whatever
                    // it was.
                    Progress = 1f;
                    CompleteUserCommand.Enabled = true;
                    Hint = "";
                }
            }

        }
        private static readonly string _invalidAmountHint = StringServices.LocalizedString("TransfersProcessingFee");

        public string Hint
        {
            get { return _hint; }
            private set { SetProperty(ref _hint, value); }
        }

        protected override async Task DoPreviousAsync()
        {
            // Asks the review screen to clear the amount row and those after it before going back.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewTransferViewModel.RowType.Amount));

            // When only immediate transfers are allowed the date step is not used, so back
            // navigation goes to the destination-account step instead.
            if (TransferContainer.Current.DateInfo.IsImmediateOnly)
                await NavigateTo<TransferToViewModel>(HintPrevious);
            else
                await NavigateTo<TransferDateViewModel>(HintPrevious);
        }

        protected override Task DoNext()
        {
            // Passes its own type so the finalize presentation knows which step it came from.
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("ReviewTransfer"), GetType()));

            return Task.CompletedTask;
        }
    }
}
