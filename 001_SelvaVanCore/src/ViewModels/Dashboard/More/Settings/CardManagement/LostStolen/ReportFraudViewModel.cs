/*
 * Backs a fraud-report screen for one card. Prepare stores the card id, and Initialize then loads
 * that card's transactions and the configured phone numbers in parallel. Loaded transactions are
 * grouped into an optional pending section plus one section per calendar day of posted
 * transactions. A failed load shows the no-transactions message instead. The fraud number from
 * configuration is kept for the call-now command, and the not-now command closes the view. Prepare
 * must run before Initialize, because the transaction request sends the stored card id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Services.API.Account;

using _Rds = SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
	[Analytics("Lost Stolen Fraud", "Report Lost or Stolen")]
	public class ReportFraudViewModel : LoadableViewModel, IMvxViewModel<ReportFraudParameters>
	{
		readonly IAccountService _accountService;
		readonly IConfigurationRepository _configRepository;

        IExternalLinkService _linkService;
        string _reportFraudUrl;
        string _cardId;
        string _header;
        string _subheader;
        AsyncUserCommand _notNowCommand;
        UserCommand _callNowCommand;

        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        public string Subheader
        {
            get { return _subheader; }
            set { SetProperty(ref _subheader, value); }
        }

        public AsyncUserCommand NotNowCommand
        {
            get { return _notNowCommand; }
            set { SetProperty(ref _notNowCommand, value); }
        }

        public UserCommand CallNowCommand
        {
            get { return _callNowCommand; }
            set { SetProperty(ref _callNowCommand, value); }
        }

        ObservableCollection<RowViewModel> _items;
        public ObservableCollection<RowViewModel> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        ObservableCollection<SectionViewModel<TransactionRowViewModel>> _accountTransactions
            = new ObservableCollection<SectionViewModel<TransactionRowViewModel>>();
        public ObservableCollection<SectionViewModel<TransactionRowViewModel>> AccountTransactions
        {
            get { return _accountTransactions; }
            set { SetProperty(ref _accountTransactions, value); }
        }

        string _noTransactionsTitle;
        public string NoTransactionsTitle
        {
            get { return _noTransactionsTitle; }
            set { SetProperty(ref _noTransactionsTitle, value); }
        }

        string _noTransactionsSubtitle;
        public string NoTransactionsSubtitle
        {
            get { return _noTransactionsSubtitle; }
            set { SetProperty(ref _noTransactionsSubtitle, value); }
        }

        public ReportFraudViewModel(IAccountService accountService,
                                    IExternalLinkService linkService)
		{
            _configRepository = Mvx.Resolve<IConfigurationRepository>();
			_accountService = accountService;
            _linkService = linkService;
            Title = _Rds.Strings.Fraud_Report_Fraud_Title;
            Header = _Rds.Strings.Fraud_Report_Fraud_Title;
            Subheader = _Rds.Strings.Fraud_Report_ReportConfirmation;
            // Closes this view model through the navigation service inherited from the base class.
            NotNowCommand = new AsyncUserCommand(async () => await _navigationService.Close(this), _Rds.Strings.Global_Not_Now);
            CallNowCommand = new UserCommand(CallFraud, _Rds.Strings.Global_Call_Now);
		}

		public async override Task Initialize()
		{
            await base.Initialize();

            // Only the transaction load is passed this view model's loadable-property proxy
            // option; the phone-number load is not.
            var transactionsTask = Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_accountService.GetTransactions, _cardId);
		                     
			var configTask = Load.Get().Call(_configRepository.GetPhoneNumber, false);

            // Both tasks are complete after this await, so reading Result below does not block.
            await Task.WhenAll(transactionsTask, configTask);

            var transactionsResult = transactionsTask.Result;
            var configResult = configTask.Result;

            // A failed transaction load goes straight to the no-transactions message; a successful
            // load decides again inside DisplayTransactions.
            if(transactionsResult.IsSuccess)
            {
                DisplayTransactions(transactionsResult.Value);
            }
            else
            {
                ShowNoTransactionsMessage();
            }

            // If the configuration load fails, _reportFraudUrl stays unset and CallFraud does
            // nothing.
            if (configResult.IsSuccess)
			{
				_reportFraudUrl = configResult.Value.Fraud;
			}
		}

        private void CallFraud()
        {
            // Guards against a missing number, so tapping call-now before or without a
            // configuration result is a no-op.
            if (!string.IsNullOrEmpty(_reportFraudUrl))
            {
                _linkService.CallPhoneNumber(_reportFraudUrl);
            }
        }

        public void ShowNoTransactionsMessage()
        {
            NoTransactionsTitle = _Rds.Strings.Global_No_Transactions;
            NoTransactionsSubtitle = _Rds.Strings.Global_Contact_SupportLinked;
        }

        public void Prepare(ReportFraudParameters parameter)
        {
            // Runs before Initialize and supplies the card id used by the transaction request.
            _cardId = parameter.CardId;
        }

		void DisplayTransactions(Models.API.Transactions.Response result)
		{
			if (result.PendingTransactions != null)
			{
				// Pending items are sorted newest first. Each one has its Pending flag set on the
				// model itself before it is wrapped in a row.
				var pendingTransactions = result.PendingTransactions.ToList().OrderByDescending(x => x.TransactionDate);
				var newSection = new ObservableCollection<TransactionRowViewModel>();

				foreach (var transaction in pendingTransactions)
				{
					transaction.Pending = true;
					newSection.Add(new TransactionRowViewModel(transaction));
				}

				// The Pending section is added only when it has rows, so an empty pending list
				// adds no header.
				if (newSection.Count > 0)
				{
					AccountTransactions.Add(new SectionViewModel<TransactionRowViewModel>(newSection, _Rds.Strings.Global_Pending));
				}
			}

            // A null Transactions list leaves posted null, which skips the day grouping entirely.
            var posted = result.Transactions?.ToList().OrderByDescending(x => x.TransactionDate);

            if (posted != null)
            {
                var newSection = new ObservableCollection<TransactionRowViewModel>();
                // Holds the date of the day whose section is being filled. It is taken from the
                // first transaction, so the first row never triggers a flush.
                DateTime? currentSection = null;

                foreach (var transaction in posted)
                {
                    if (currentSection == null)
                    {
                        currentSection = transaction.TransactionDate;
                    }

                    // Transactions are grouped by calendar day, comparing both day-of-year and
                    // year, so the time of day is ignored. For example, sorted rows at day D
                    // 18:00, day D 09:00 and day D-1 20:00 give this trace: the first two rows
                    // share one section, and the third row flushes that section and starts a new
                    // one.
                    if (currentSection?.DayOfYear != transaction.TransactionDate.DayOfYear 
                        || currentSection?.Year != transaction.TransactionDate.Year)
                    {
                        AccountTransactions.Add(new SectionViewModel<TransactionRowViewModel>(newSection, currentSection?.ToSectionHeader()));
                        newSection = new ObservableCollection<TransactionRowViewModel>();
                        currentSection = transaction.TransactionDate;
                    }

                    newSection.Add(new TransactionRowViewModel(transaction));
                }

                // The last day's group is never flushed inside the loop, so it is added here.
                if (newSection.Count > 0)
                {
                    AccountTransactions.Add(new SectionViewModel<TransactionRowViewModel>(newSection, currentSection?.ToSectionHeader()));
                }
            }

            // The empty check uses the raw lists rather than the built sections. Null or
            // zero-count lists on both sides show the message; anything else clears both message
            // strings.
            if ((result.PendingTransactions == null || result.PendingTransactions.Count == 0) && (result.Transactions == null || result.Transactions.Count == 0))
            {
                ShowNoTransactionsMessage();
            }
            else
            {
                NoTransactionsTitle = string.Empty;
                NoTransactionsSubtitle = string.Empty;
            }
        }
    }
}
