/*
 * Wraps one account transaction as a selectable row. The constructor copies the transaction's
 * fields into bindable properties, keeping the raw decimal amount next to its formatted text. A
 * running balance is set only for non-share accounts and settled transactions. Selecting the row
 * opens the transaction detail screen with the original transaction, the account, and flags for
 * credit card and closed state.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    using System;
    using System.Threading.Tasks;
    using Constants;
    using Models.API.Account;
    using MvvmCross.Core.ViewModels;
    using Services;

    public class TransactionListViewModel : ActionableAccountInfoViewModel, IAccountDetailRow
    {
        private readonly TransactionInfo _info;
        private readonly BaseAccountInfo _accountInfo;

        private string _des;
        private string _amount;
        private decimal _amountValue;
        private DateTime _date;
        private string _checkNumber;
        private string _previousAvailable;
        private bool _pending;

        public string Description
        {
            get => _des;
            set => SetProperty(ref _des, value);
        }

        public string Amount
        {
            get => _amount;
            set => SetProperty(ref _amount, value);
        }

        public decimal AmountValue
        {
            get { return _amountValue; }
            set { SetProperty(ref _amountValue, value);}
        }

        public DateTime Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }

        public string CheckNumber
        {
            get { return _checkNumber; }
            set { SetProperty(ref _checkNumber, value); }
        }

        public string PreviousAvailable
        {
            get { return _previousAvailable; }
            set { SetProperty(ref _previousAvailable, value); }
        }

        public bool Pending
        {
            get { return _pending; }
            set { SetProperty(ref _pending, value); }
        }

        public TransactionListViewModel(TransactionInfo info, BaseAccountInfo accountInfo)
        {
            _info = info;

            Pending = info.Pending;

            this.Description = info.Description;

            // Share accounts never get a previous-available balance; the check further down uses
            // this flag.
            var share = accountInfo is ShareInfo;

            Date = info.TransactionDate;

            this.CheckNumber = info.CheckNumber;

            // With a US English culture, the "N" format gives grouped two-decimal text, e.g.
            // 1234.5 becomes "1,234.50"; AmountValue keeps the exact number for sorting or sign
            // checks.
            Amount = info.TransactionAmount.ToString("N", Culture.USEnglish);

            this._accountInfo = accountInfo;

            AmountValue = info.TransactionAmount;

            // PreviousAvailable is left null for share accounts and for pending transactions, so
            // bound views see no balance there.
            if (!share)
            {
                if (!info.Pending)
                {
                    PreviousAvailable = info.Balance.ToString("N", Culture.USEnglish);
                }
            }
        }

        protected override async Task DoSelectedCommand()
        {
            // The credit-card and closed flags are read from the account when the row is selected,
            // not cached at construction.
            var param = new TransactionDetailParameters(_info, _accountInfo, _accountInfo is CreditCardInfo, _accountInfo.IsClosed);

            await _navigationService.Navigate<TransactionDetailViewModel, TransactionDetailParameters>(param);
        }
    }
}
