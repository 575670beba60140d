/*
 * Displays one bill payment history entry as a title plus a list of label/value rows. Prepare
 * receives the parameters holding the payment info, stores them, and sets the title from the
 * withdraw date. Initialize, which reads those stored parameters and so must run after Prepare,
 * builds six rows from the same payment info. The inquiry command passes that payment info on to
 * the inquiry screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
    public class BillPayHistoryDetailParameters
    {
        /// <summary>
        /// Payment record that Prepare reads for the title, Initialize turns into rows, and the
        /// inquiry navigation passes on.
        /// </summary>
        public PaymentHistoryV2Info HistoryV2Info;

        public BillPayHistoryDetailParameters(PaymentHistoryV2Info historyV2Info)
        {
            HistoryV2Info = historyV2Info;
        }
    }

    public class BillPayHistoryItemDetailViewModel : LoadableViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<BillPayHistoryDetailParameters>, IScreenAnalytics
    {
        string _screenTitle;
        BillPayHistoryDetailParameters _parameters;
        ObservableCollection<BillPayHistoryItemDetailRowViewModel> _ItemHistoryDetails;

        /// <summary>
        /// Fixed help key that selects the help content for this screen.
        /// </summary>
        public override string HelpKey
        {
            get
            {
                return "Mobile - Pay Bill > Bill Payment History Details";
            }
        }

        public string SubmitInquiry { get { return StringServices.LocalizedString("Submit an Inquiry"); } }
        /// <summary>
        /// Each read of this property builds a new command around DoInquiryCommand, so two reads
        /// never return the same instance.
        /// </summary>
        public MvvmCross.Core.ViewModels.MvxAsyncCommand InquiryCommand { get { return new MvvmCross.Core.ViewModels.MvxAsyncCommand(DoInquiryCommand, null, false); } }

        public string ScreenTitle
        {
            get { return _screenTitle; }
            set { SetProperty(ref _screenTitle, value, nameof(ScreenTitle)); }
        }

        public BillPayHistoryDetailParameters DetailParameters
        {
            get { return _parameters; }
            set { SetProperty(ref _parameters, value); }
        }

        public ObservableCollection<BillPayHistoryItemDetailRowViewModel> ItemHistoryDetails
        {
            get { return _ItemHistoryDetails; }
            set { SetProperty(ref _ItemHistoryDetails, value, nameof(ItemHistoryDetails)); }
        }

        public void Prepare(BillPayHistoryDetailParameters parameters)
        {
            DetailParameters = parameters;

            // A null withdraw date yields a null title, not an exception.
            var title = DetailParameters.HistoryV2Info.WithdrawDate;
            // Title and ScreenTitle always receive the same value.
            Title = ScreenTitle = title != null ? title.ToSimpleDateString() : null;
        }

        public override async Task Initialize()
        {
            // Base initialization completes before the rows are built, and DetailParameters must
            // already be set by Prepare or this throws.
            await base.Initialize();
            // Refresh list
            ItemHistoryDetails = GetPaybillDetailsRows(DetailParameters.HistoryV2Info);
        }

        protected async Task DoInquiryCommand()
        {
            // Wraps the current payment info in InquireBillPayParameters so the inquiry screen
            // works on the same payment.
            await _navigationService.Navigate<BillPayHistoryInquiryViewModel, InquireBillPayParameters>(new InquireBillPayParameters(DetailParameters.HistoryV2Info));
        }

        /// <summary>
        /// Rows are added in a fixed display order of process date, status, from account, payee id,
        /// payment number and amount.
        /// </summary>
        ObservableCollection<BillPayHistoryItemDetailRowViewModel> GetPaybillDetailsRows(PaymentHistoryV2Info payment)
        {
            var rows = new ObservableCollection<BillPayHistoryItemDetailRowViewModel>();
            var scheduleRow = new BillPayHistoryItemDetailRowViewModel
            {
                Name = StringServices.LocalizedString("Process Date"),
                Value = payment.WithdrawDate.ToSimpleDateString()
            };
            rows.Add(scheduleRow);

            var statusRow = new BillPayHistoryItemDetailRowViewModel
            {
                Name = StringServices.LocalizedString("Status"),
                Value = payment.Status
            };
            rows.Add(statusRow);

            var fromAccountRow = new BillPayHistoryItemDetailRowViewModel
            {
                Name = StringServices.LocalizedString("From Account"),
                Value = payment.FromAccount
            };
            rows.Add(fromAccountRow);

            var toPayeeIdRow = new BillPayHistoryItemDetailRowViewModel
            {
                Name = StringServices.LocalizedString("To Payee Id"),
                Value = payment.ToPayeeId
            };
            rows.Add(toPayeeIdRow);

            var paymentIdRow = new BillPayHistoryItemDetailRowViewModel
            {
                Name = StringServices.LocalizedString("Payment #"),
                Value = payment.PaymentId
            };
            rows.Add(paymentIdRow);

            // Amount uses the "C" currency format with Culture.USEnglish, not the device's current
            // culture.
            var totalRow = new BillPayHistoryItemDetailRowViewModel
            {
                Name = StringServices.LocalizedString("Amount"),
                Value = payment.Amount.ToString("C", Culture.USEnglish)
            };
            rows.Add(totalRow);

            return rows;
        }

        /// <summary>
        /// Single label/value pair bound by the detail list, raising change notifications on each
        /// property.
        /// </summary>
        public class BillPayHistoryItemDetailRowViewModel : BaseViewModel
        {
            string _name;
            string _value;

            public string Name
            {
                get { return _name; }
                set { SetProperty(ref _name, value, nameof(Name)); }
            }

            public string Value
            {
                get { return _value; }
                set
                {
                    // Null, empty or whitespace-only input is stored as string.Empty, so a row
                    // never holds null; for example "   " becomes "".
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        SetProperty(ref _value, value, nameof(Value));
                    }
                    else
                    {
                        SetProperty(ref _value, string.Empty, "Value");
                    }
                }
            }
        }

        public void TriggerScreenAnalytics()
        {
        }
    }

}
