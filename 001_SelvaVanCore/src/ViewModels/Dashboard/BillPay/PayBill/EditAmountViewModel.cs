/*
 * Lets the user enter a bill payment amount as a decimal, then stores it on the shared current
 * payment container and closes. The Value setter enables the update command only for positive
 * amounts. That command is exposed under two property names.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;


namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    public class EditAmountViewModel :LoadableViewModel, IFormViewModel, IFieldEntryViewModel<decimal>
    {
        #region Private Properties
        private AsyncUserCommand _updateUserCommand;

        private decimal _value;
        #endregion

        public EditAmountViewModel()
        {
            // The command runs DoUpdate; the Value setter later drives its Enabled state through
            // CompleteUserCommand.
            UpdateUserCommand = new AsyncUserCommand(DoUpdate, StringServices.LocalizedString("contact_edit_update"), false);
        }

        #region Public Properties

        public override string HelpKey
        {
            get
            {
                return "help.bill_pay.edit_amount";
            }
        }

        public string Header
        {
            get
            {
                return StringServices.LocalizedString("bill_pay.set_amount.header");
            }
        }

        public string Subheader
        {
            get
            {
                return StringServices.LocalizedString("bill_pay.set_amount.subheader");
            }
        }

        public string Hint { get { return ""; } }

        protected async Task DoUpdate()
        {
            // The amount is written before closing, so readers of PaymentAmount see it once this
            // view is gone.
            ManagePaymentContainer.Current.PaymentAmount = _value;
            await Close();
        }

        public AsyncUserCommand UpdateUserCommand
        {
            get
            {
                return _updateUserCommand;
            }

            set
            {
                SetProperty(ref _updateUserCommand, value);
            }
        }

        public decimal Value
        {
            get
            {
                return _value;
            }
            set
            {
             
                var hasChanged = SetProperty(ref _value, value);

                // Enabled is recomputed on every set, even when unchanged: 12.50 enables the
                // command, while 0 or -5 disables it.
                if (value > 0)
                {
                    CompleteUserCommand.Enabled = true;
                }
                else
                {
                    CompleteUserCommand.Enabled = false;
                }
            }
        }

        /// <summary>
        /// This is the same instance as UpdateUserCommand.
        /// </summary>
        public AsyncUserCommand CompleteUserCommand => _updateUserCommand;

        #endregion
    }
}
