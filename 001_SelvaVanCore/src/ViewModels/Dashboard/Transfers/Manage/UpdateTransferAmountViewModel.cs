/*
 * Lets the user change a transfer amount and sends the result back by message. Prepare stores the
 * starting amount, creates the Update command disabled, then assigns Value. The Value setter
 * enables Update only when the amount is nonzero and differs from the starting one. Execute
 * publishes the current Value through the messenger and closes this view model. Prepare must run
 * before Value is set, because the setter uses CompleteUserCommand.
 */
using SelvaVan.Core.Services;
using Conditions;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.Services.API.SecureMessages;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage
{
    public class UpdateTransferAmountParameters
    {
        public decimal TransferAmount;

        public UpdateTransferAmountParameters(decimal transferAmount)
        {
            TransferAmount = transferAmount;
        }
    }

    public class UpdateTransferAmountViewModel : BaseViewModel, IFormViewModel,
        IMvxViewModel<UpdateTransferAmountParameters>, IFieldEntryViewModel<decimal>
    {
        public UpdateTransferAmountViewModel() : base()
        {
            Title = StringServices.LocalizedString("LE_FundTransfer_AmountHeader");

        }

        private decimal _initialTransferAmount;

        public override string HelpKey => "HelpMobileFundTransferAmount";

        public string Subheader => StringServices.LocalizedString("LE_FundTransfer_SubHeader");

        public string Header => StringServices.LocalizedString("LE_FundTransfer_QuestionHeader");

        private AsyncUserCommand _completeUserCommand;
        public AsyncUserCommand CompleteUserCommand
        {
            get { return _completeUserCommand; }
            set { SetProperty(ref _completeUserCommand, value); }
        }

        private string _hint;

        public string Hint
        {
            get { return _hint; }
            set { SetProperty(ref _hint, value); }
        }

        private decimal _value;
        public decimal Value
        {
            get { return _value; }

            set
            {
                SetProperty(ref _value, value);

                // With a starting amount of 50.00, a value of 50.00 or 0 keeps Update disabled,
                // while 75.00 enables it.
                if (value == decimal.Zero || value == _initialTransferAmount)
                {
                    CompleteUserCommand.Enabled = false;
                }
                else
                {
                    CompleteUserCommand.Enabled = true;
                }
            }
        }

        public void Prepare(UpdateTransferAmountParameters parameter)
        {
            _initialTransferAmount = parameter.TransferAmount;
            // The command is created before Value is assigned below, because the Value setter
            // writes CompleteUserCommand.Enabled and would otherwise find it null.
            CompleteUserCommand = new AsyncUserCommand(Execute, StringServices.LocalizedString("Update"), false, false);
            Value = _initialTransferAmount;
        }

        private async Task Execute()
        {
            // The message is published before the close, so a subscriber to
            // UpdateTransferAmountMessage gets the amount while this view model is still open.
            Mvx.Resolve<IMvxMessenger>().Publish(new ReviewScheduledTransferViewModel.UpdateTransferAmountMessage(this, Value));
            await _navigationService.Close(this);
        }
    }
}
