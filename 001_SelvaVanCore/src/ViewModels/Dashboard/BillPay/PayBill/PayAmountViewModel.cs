/*
 * Collects the bill payment amount in the pay-bill workflow. Setting a positive value copies it
 * into the shared PaymentContainer, advances progress and enables the complete command. Going back
 * asks the review screen to clear its date row. Going forward finalizes the workflow.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Messages;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    [Analytics("Bill Pay - Amount", "Bill Pay")]
    public class PayAmountViewModel :  BillPayWorkflowViewModel, IFieldEntryViewModel<decimal>
    {

        decimal _value;

        public PayAmountViewModel()
        {
            InitialProgress = 26f / ReviewPayBillViewModel.TotalSteps;

            Header = StringServices.LocalizedString("payment_amount_header");
            Subheader = StringServices.LocalizedString("payment_amount_subheader");
            Title = StringServices.LocalizedString("payment_amount_title");
        }
        public string Hint
        {
            get { return ""; }
        }

        #region Observable Properties

        public decimal Value
        {
            get
            {
                return _value;
            }
            set
            {
                SetProperty(ref _value, value, "Value");

                // Zero or a negative amount only disables the command. The amount already stored
                // in PaymentContainer stays as it was.
                if (value > 0)
                {
                    PaymentContainer.Current.PaymentAmount = _value;
                    Progress = 30f / ReviewPayBillViewModel.TotalSteps;
                    CompleteUserCommand.Enabled = true;
                }
                else
                {
                    CompleteUserCommand.Enabled = false;
                }

            }
        }

        #endregion  

        protected async override Task DoPreviousAsync()
        {
            // The date row is cleared before navigating back to the date step, so the review
            // screen does not show a stale date.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewPayBillViewModel.RowType.Date, -1));
            await NavigateTo<PaymentDateViewModel>(HintPrevious);

        }

        protected override Task DoNext()
        {
            decimal total = Value;
            // Assigning the current value back to itself runs the setter again. That pushes the
            // amount into PaymentContainer and refreshes the command state before the presentation
            // change.
            Value = total;
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("contact_edit_update"), GetType()));

            return Task.CompletedTask;
        }
    }
}
