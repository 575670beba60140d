/*
 * Lets the user choose whether a recurring bill payment repeats continuously or a set number of
 * times, reading and writing the count on the shared PaymentContainer.Current. Initialize turns
 * the stored count into a selection and an entry value. The two selection commands act as a pair
 * of exclusive options, each switching the other off. The complete command writes the chosen count
 * back and then closes the screen, so the stored count only changes when the user completes.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    [Analytics("Bill Pay - Number Of Payments", "Bill Pay")]
    public class NumberOfPaymentsViewModel : LoadableViewModel, IFormViewModel, IFieldEntryViewModel<int>
    {
        public override string HelpKey => HelpKeys.Bill_Pay_Payment_Type;

        /// <summary>
        /// Sentinel stored in NumberOfPayments to mean continuous payments; Initialize treats any
        /// stored count equal to it as the unlimited option.
        /// </summary>
        public static readonly int UNLIMITED = 99;

        #region Properties
        public string Header => StringServices.LocalizedString("BillPayNumberOfPaymentsHeader");
        public string Subheader => StringServices.LocalizedString("BillPayNumberOfPaymentsSubtext");
        public string Hint => "";

        private int _value;
        public int Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        private UserCommand _unlimitedCommand;
        public UserCommand UnlimitedCommand
        {
            get { return _unlimitedCommand; }
            set { SetProperty(ref _unlimitedCommand, value); }
        }

        private UserCommand _specificAmountUserCommand;
        public UserCommand SpecificAmountUserCommand
        {
            get { return _specificAmountUserCommand; }
            set { SetProperty(ref _specificAmountUserCommand, value); }
        }

        private AsyncUserCommand _CompleteUserCommand;
        public AsyncUserCommand CompleteUserCommand
		{
            get { return _CompleteUserCommand; }
            set { SetProperty(ref _CompleteUserCommand, value); }
        }

        #endregion

        public NumberOfPaymentsViewModel()
        {
            UnlimitedCommand = new UserCommand(UnlimitedRecurrance, StringServices.LocalizedString("FrequencyContinuous"));
            SpecificAmountUserCommand = new UserCommand(SpecificRecurrance, StringServices.LocalizedString("BillPayNumberOfPaymentsHeader"));
            CompleteUserCommand = new AsyncUserCommand(CompleteTapped, StringServices.LocalizedString("contact_edit_update"));
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            
            // For the unlimited case Value is reset to 0, so the entry field does not show the
            // sentinel 99 as a count.
            if (PaymentContainer.Current.NumberOfPayments == UNLIMITED)
            {
                UnlimitedCommand.Selected = true;
                SpecificAmountUserCommand.Selected = false;
                Value = 0;
            }
            else
            {
                UnlimitedCommand.Selected = false;
                SpecificAmountUserCommand.Selected = true;
                Value = PaymentContainer.Current.NumberOfPayments;
            }

        }
        /// <summary>
        /// Only the selection changes here; Value keeps whatever was entered, so it is what gets
        /// saved if this option is still selected on completion.
        /// </summary>
        private void SpecificRecurrance()
        {
            UnlimitedCommand.Selected = false;
            SpecificAmountUserCommand.Selected = true;
        }

        private void UnlimitedRecurrance()
        {
            UnlimitedCommand.Selected = true;
            SpecificAmountUserCommand.Selected = false;
        }

       
        
        /// <summary>
        /// For example, with the specific option selected and Value 12, 12 is stored; with
        /// unlimited selected, 99 is stored whatever Value holds.
        /// </summary>
        private async Task CompleteTapped()
        {
            if(UnlimitedCommand.Selected == true)
            {
                PaymentContainer.Current.NumberOfPayments = UNLIMITED;
            }
            else
            {
                PaymentContainer.Current.NumberOfPayments = Value;
            }
            await Close();
        }
    }
}
