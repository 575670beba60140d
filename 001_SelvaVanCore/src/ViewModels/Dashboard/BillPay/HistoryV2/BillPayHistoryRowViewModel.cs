using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
	/// <summary>
	/// The view model that represents a bill payment history item
	/// </summary>
	public class BillPayHistoryRowViewModel : RowViewModel
	{
        private string _nickname;
        private string _amount;
        private string _toPayeeId;
        private string _fromAccount;
        private string _status;
        private string _memo;
        private System.DateTime _withdrawDate;
        private PaymentFrequencyType _frequency;

        /// <summary>
        /// The nickname of the Bill Payee this entry pertains too.
        /// </summary>
		public string Nickname
		{
			get { return _nickname;  }
            set { SetProperty(ref _nickname, value); }
		}

        /// <summary>
        /// The amount of the payment
        /// </summary>
		public string Amount
		{
			get { return _amount; }

			set { SetProperty(ref _amount, value); }
		}

        /// <summary>
        /// The ID of the Bill Payee the payment will be delivered to.
        /// </summary>
		public string ToPayeeId
		{
			get { return _toPayeeId; }

			set { SetProperty(ref _toPayeeId, value); }
		}

        /// <summary>
        /// The friendly name of the account the payment will come from.
        /// </summary>
		public string FromAccount
		{
			get { return _fromAccount; }

			set { SetProperty(ref _fromAccount, value); }
		}
		
        /// <summary>
        /// The status of the payment.
        /// </summary>
		public string Status 
		{
			get { return _status; }

			set { SetProperty (ref _status, value); }
		}

		/// <summary>
		/// The optional user entered memo, if any, that is included with this payment
		/// that will be presented to the Biller.
		/// </summary>
		public string Memo
		{
			get { return _memo; }

			set { SetProperty(ref _memo, value); }
		}

        /// <summary>
        /// The original date the Bill Payment was intended to occur.  Useful for grouping.
        /// </summary>
		public System.DateTime WithdrawDate
		{
            get { return _withdrawDate;  }

            set { SetProperty(ref _withdrawDate, value);  }
		}

        /// <summary>
        /// The type of the recurring payment frequency.
        /// </summary>
		public PaymentFrequencyType Frequency {

            get
            {
                return _frequency;
            }

            set
            {
                SetProperty(ref _frequency, value);
            }
        }


        /// <summary>
        /// The asynchronous command that is fired when the user times on a Bill Payment History table entry.
        ///
        /// Presents the ViewModel that details the contents of the Bill Payment.
        /// </summary>
        public MvxAsyncCommand SelectedCommand
        {
            get
            {
                // Each read of the property creates a new command, so a binding that reads it
                // twice gets two separate command instances.
                return new MvxAsyncCommand(DoSelectedCommand);
            }
        }

		/// <summary>
		/// Resolved once, when the type is first used, so the navigation service must already be
		/// registered with the container before any row is created; if it is not, the type
		/// initializer fails.
		/// </summary>
		protected static readonly IMvxNavigationService _navigationService = Mvx.Resolve<IMvxNavigationService>();
        private readonly PaymentHistoryV2Info _paymentHistoryInfo;

        /// <summary>
        /// Constructor of an individual Bill Payment History entry whose nickname is looked up in the cached Bill Payees.
        /// </summary>
        /// <param name="paymentHistoryV2Info">An individual Bill Payment History entry</param>
        /// <param name="billPayees">The localized cache of Bill Payees.</param>
        public BillPayHistoryRowViewModel(PaymentHistoryV2Info paymentHistoryV2Info, IList<BillPayee> billPayees) : this (paymentHistoryV2Info)
		{

            // This constructor runs after the private constructor, so all the other fields are
            // already filled when the nickname is looked up.
            this.Nickname = GetNickname(paymentHistoryV2Info, billPayees);
		}

        /// <summary>
        /// Constructor of an individual Bill Payment History entry.
        /// </summary>
        /// <param name="paymentHistoryV2Info">An individual Bill Payment History entry</param>
        /// <param name="billPayee">An individual entry from the localized cached of Bill Payees.</param>
        public BillPayHistoryRowViewModel(PaymentHistoryV2Info paymentHistoryV2Info, BillPayee billPayee) : this(paymentHistoryV2Info)
        {
            // The given payee is taken as the match without checking its id against the entry; a
            // null payee throws here.
            this.Nickname = billPayee.PayeeName;
        }

        /// <summary>
        /// Private constructor of an individual Bill Payment History entry.
        /// </summary>
        /// <param name="paymentHistoryV2Info">The backing model for the History Entry</param>
        private BillPayHistoryRowViewModel(PaymentHistoryV2Info paymentHistoryV2Info) : base(true, false)
        {
            // The model is kept so that selecting the row can pass the full entry to the detail
            // screen.
            _paymentHistoryInfo = paymentHistoryV2Info;

            WithdrawDate    = paymentHistoryV2Info.WithdrawDate;
            // The display string is the account-number prefix followed by the raw id, so ToPayeeId
            // can't be compared with payee ids elsewhere.
            ToPayeeId       = Constants.Strings.ACCOUNT_NUMBER + paymentHistoryV2Info.ToPayeeId;
            Status          = paymentHistoryV2Info.Status;
            FromAccount     = Constants.Strings.ACCOUNT_NUMBER + paymentHistoryV2Info.FromAccount;
            // The amount is formatted with a fixed US English culture, so the output does not
            // change with the device locale.
            Amount          = paymentHistoryV2Info.Amount.ToString(Constants.Strings.CURRENCY_FORMAT, Constants.Culture.USEnglish);
        }

        /// <summary>
        /// Determines the Nickname to apply to the Bill Payment History entry.
        /// </summary>
        /// <param name="paymentHistoryInfo">The Bill Payment History entry</param>
        /// <param name="billPayees">The localized cached collection of Bill Payees.</param>
        /// <returns>The matching nickname from a Bill Payee if found, otherwise empty string.</returns>
        private string GetNickname(PaymentHistoryV2Info paymentHistoryInfo, IList<BillPayee> billPayees)
        {
            // The match compares the raw payee id from the history entry, not the prefixed
            // ToPayeeId display string set in the private constructor.
            var foundPayees = billPayees.Where(p => p.PayeeId == paymentHistoryInfo.ToPayeeId)
                                        .Select(p => p.PayeeName);


            // If several cached payees share the id, the first match in list order wins. If none
            // match, the nickname is an empty string rather than null.
            return (foundPayees.Any() ? foundPayees.ElementAt(0) : "");
        }

        /// <summary>
        /// Asynchronously navigates to the detailed Bill Payment History entry after the user approaches the View Model.
        /// </summary>
        /// <returns>The async task that runs this method.</returns>
        protected async Task DoSelectedCommand()
        {
            var paymentHistoryDetailParameters = new BillPayHistoryDetailParameters(_paymentHistoryInfo);
            // The null argument passes no presentation bundle; the call completes when the
            // navigation finishes.
            await _navigationService.Navigate<BillPayHistoryItemDetailViewModel, BillPayHistoryDetailParameters>(paymentHistoryDetailParameters, null);
        }
	}
}
