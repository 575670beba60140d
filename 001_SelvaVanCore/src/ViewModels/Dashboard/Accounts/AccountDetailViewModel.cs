/*
 * Backs an account detail screen with a transactions tab and an account info tab for an account of
 * type TAccount. Prepare takes the account from the navigation parameter and builds its info rows.
 * Initialize then requests account detail and transaction history together, fills
 * AccountTransactions with a pending section plus one section per run of same-day transactions,
 * and may swap the account for one found in the detail response. AccountTransactions is the
 * unfiltered source: each query string change, filter message or load result rebuilds
 * QueryTransactions from it on a pool thread, and QueryTransactions is the list the view shows.
 * Filter and nickname changes arrive as messenger messages, subscribed only after transactions
 * load successfully.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.WeakSubscription;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Transactions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using static SelvaVan.Core.Utilities.Load;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Utils;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountDetailViewModel<TAccount> : LoadableViewModel, IMvxViewModel<AccountDetailParameters<TAccount>>
        where TAccount : BaseAccountInfo
    {
        #region Fields

        private readonly IAccountService _accountService;

        /// <summary>
        /// Held in a field so it can be disposed in Dispose; it keeps NoTransactionsTitle in step
        /// with every change to QueryTransactions.
        /// </summary>
        private readonly MvxNotifyCollectionChangedEventSubscription _pendingTransactionsCollectionChanged;

        private IMvxMessenger _messenger;
        /// <summary>
        /// Token source of the newest filter run; each FilterQueryValue run swaps in its own source
        /// and cancels the one it displaced, so only the latest run may publish results.
        /// </summary>
        private CancellationTokenSource _queryToken;
        /// <summary>
        /// Makes the final cancellation check and ReplaceWith one step, so a run cancelled between
        /// checking and publishing cannot overwrite a newer run's result.
        /// </summary>
        private readonly object _queryResultLock = new object();

        /// <summary>
        /// MvvmCross messenger subscriptions last only while their token is referenced, so these
        /// fields keep the filter and nickname handlers alive; they are assigned only after a
        /// successful transactions load.
        /// </summary>
        private MvxSubscriptionToken _filterUpdateToken;
        private MvxSubscriptionToken _nicknameUpdateToken;

        /// <summary>
        /// Null until the first filter message; the per-transaction checks treat a null filter as
        /// letting every transaction through.
        /// </summary>
        private TransactionFilter _currentFilter;
        public string NicknameUpdated;

        private MvxObservableCollection<AccountInfoViewModel> _accountInfos;
        private MvxObservableCollection<SectionViewModel<TransactionListViewModel>> _accountTransactions;
        private MvxObservableCollection<SectionViewModel<TransactionListViewModel>> _queriedTransactions;

        private AccountHeaderViewModel _transactionHeaderViewModel;
        private AccountHeaderViewModel _headerViewModel;

        private string _noTransactionsTitle;
        private string _filterLabelText;

        private AsyncUserCommand _updateFilterUserCommand;

        private TransactionState _transactionLoadingState;

        private int _tabPosition;

        #endregion

        #region MvxViewModel Overrides

        public string SearchPlaceholder => StringServices.LocalizedString("DashboardAccountDetailsSearchPlaceholder");

        private string _helpKey;

        public override string HelpKey
        {
            get { return _helpKey; }
            set { SetProperty(ref _helpKey, value, "HelpKeyProperty"); }
        }

        #endregion

        #region Collections

        public MvxObservableCollection<AccountInfoViewModel> AccountInfos
        {
            get { return _accountInfos; }
            set
            {
                SetProperty(ref _accountInfos, value, "AccountInfosProperty");
            }
        }
        public MvxObservableCollection<SectionViewModel<TransactionListViewModel>> AccountTransactions
        {
            get { return _accountTransactions; }
            set
            {
                SetProperty(ref _accountTransactions, value, "AccountTransactionsProperty");
            }
        }

        public MvxObservableCollection<SectionViewModel<TransactionListViewModel>> QueryTransactions
        {
            get { return _queriedTransactions; }
            set
            {
                SetProperty(ref _queriedTransactions, value, "QueryTransactionsProperty");
            }
        }
        #endregion

        #region Primatives

        /// <summary>
        /// Prepare sets this from the parameter, and Initialize may replace it with an account from
        /// the detail response that need not be a TAccount.
        /// </summary>
        protected BaseAccountInfo _account;
        /// <summary>
        /// Because of the as cast, this reads back null whenever the stored account is not a
        /// TAccount.
        /// </summary>
        protected TAccount Account
        {
            get
            {
                return _account as TAccount;
            }
            set
            {
                _account = value;
            }
        }

        public string ProductName => !String.IsNullOrEmpty(_account?.AccountTypeDescription) ? _account.AccountTypeDescription : "";

        #endregion

        #region Objects

        private MvxObservableCollection<string> _titles;

        public MvxObservableCollection<string> Titles
        {
            get { return _titles; }
            set { SetProperty(ref _titles, value, "TitlesProperty"); }
        }

        public AccountHeaderViewModel TransactionHeaderViewModel
        {
            get { return _transactionHeaderViewModel; }
            set
            {
                SetProperty(ref _transactionHeaderViewModel, value, "TransactionHeaderViewModelProperty");
            }
        }

        public AccountHeaderViewModel HeaderViewModel
        {
            get { return _headerViewModel; }
            set
            {
                SetProperty(ref _headerViewModel, value, "HeaderViewModelProperty");
            }
        }

        #endregion

        #region Strings

        /// <summary>
        /// Each set starts a rebuild of QueryTransactions without awaiting it; a later set cancels
        /// an earlier run that has not yet published.
        /// </summary>
        public string QueryString
        {
            get { return _queryString; }
            set
            {
                SetProperty(ref _queryString, value, "QueryStringProperty");
                UpdateFilteredTransactionList();
            }
        }

        public string NoTransactionsTitle
        {
            get { return _noTransactionsTitle; }
            set
            {
                SetProperty(ref _noTransactionsTitle, value, "NoTransactionsTitleProperty");
            }
        }

        public string FilterLabelText
        {
            get { return _filterLabelText; }
            set
            {
                SetProperty(ref _filterLabelText, value, "FilterLabelTextProperty");
            }
        }

        #endregion

        #region Async

        public AsyncUserCommand UpdateFilterUserCommand
        {
            get { return _updateFilterUserCommand; }
            set
            {
                SetProperty(ref _updateFilterUserCommand, value, "UpdateFilterUserCommandProperty");
            }
        }

        #endregion

        #region Enums

        public TransactionState TransactionLoadingState
        {
            get { return _transactionLoadingState; }
            set { SetProperty(ref _transactionLoadingState, value); }
        }

        #endregion

        #region Int Primitives 

        /// <summary>
        /// Each set also reports a screen view through SendTabAnalytics, so moving between tabs is
        /// tracked as it happens.
        /// </summary>
        public int TabPosition
        {
            get { return _tabPosition; }
            set
            {
                SetProperty(ref _tabPosition, value);
                SendTabAnalytics(value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// These expression-bodied properties build a new command object on every read.
        /// </summary>
        public ICommand AccountInfoSelectedCommand => new MvxCommand<AccountInfoViewModel>(OnAccountInfoSelected);

        public ICommand TransactionSelectedCommand => new MvxAsyncCommand<TransactionListViewModel>(OnTransactionSelected);

        #endregion

        #region Public Methods

        /// <summary>
        /// The weak subscription must follow the assignment of QueryTransactions, because it
        /// attaches to that collection instance rather than to the property.
        /// </summary>
        public AccountDetailViewModel(IAccountService accountService, IMvxMessenger messenger)
        {
            _accountService = accountService;
            _messenger = messenger;
            Titles = new MvxObservableCollection<string> { StringServices.LocalizedString("Transactions"), StringServices.LocalizedString("Account Info") };
            AccountTransactions = new MvxObservableCollection<SectionViewModel<TransactionListViewModel>>();
            QueryTransactions = new MvxObservableCollection<SectionViewModel<TransactionListViewModel>>();
            _pendingTransactionsCollectionChanged = QueryTransactions.WeakSubscribe(OnQueryTransactionsCollectionChanged);
            FilterLabelText = StringServices.LocalizedString("FilterDialogLabelDefault");
            UpdateFilterUserCommand = new AsyncUserCommand(OnUpdateFilter);
        }

        /// <summary>
        /// In the MvvmCross lifecycle this runs before Initialize, so the info rows first show the
        /// passed account and may be rebuilt later from the detail response.
        /// </summary>
        public void Prepare(AccountDetailParameters<TAccount> parameter)
        {
            _account = parameter.AccountInfo;
            AccountInfos = _account.GetAccountInfo();
        }

        /// <summary>
        /// Headers and title come from the passed account; then, unless the account is a loading
        /// placeholder, detail and transactions are fetched concurrently and applied in that order:
        /// transactions first, then the detail swap, then analytics.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            TransactionHeaderViewModel = _account.GetTransactionHeader();
            HeaderViewModel = _account.GetAccountInfoHeader();

            // For a header title X and prefixed ID Y the title is "X (Y)"; with no ID it is just
            // X, and closed accounts get the closed suffix appended.
            Title = String.IsNullOrEmpty(_account.PrefixedAccountID) ? HeaderViewModel.Title : $"{HeaderViewModel.Title} ({_account.PrefixedAccountID})";

            if (_account.IsClosed)
            {
                Title += $" {AccountStrings.ClosedPlaceholder}";
            }

            // A LoadingAccountInfo placeholder returns here, leaving the state at Loading, making
            // no requests and never setting IsLoading.
            TransactionLoadingState = TransactionState.Loading;

            if (_account is LoadingAccountInfo)
            {
                return;
            }

            IsLoading = true;
            
            // Both requests start before anything is awaited, so they run concurrently; Result is
            // read only after WhenAll has completed both, so it does not block.
            var accountDetailResponseTask = Post(_account.GetAccountDetailPostBody()).Call(_accountService.GetAccountDetail);
            var accountTransactionsResponseTask = Get().Call(_accountService.GetTransactions, _account.PrefixedAccountID);
            await Task.WhenAll(accountTransactionsResponseTask, accountDetailResponseTask);
            var accountResponse = accountDetailResponseTask.Result;
            var transactionsResponse = accountTransactionsResponseTask.Result;

            if (transactionsResponse.IsSuccess)
            {
                var response = transactionsResponse.Value;
                FillSectionsWithTransactions(response);
                // Subscribing only on success means filter and nickname messages are ignored after
                // a failed transactions load.
                _filterUpdateToken = _messenger.Subscribe<FilterTransactionsViewModel.TransactionFilterUpdatedMessage>(OnTransactionFilterUpdated);
                TransactionLoadingState = TransactionState.Loaded;
                _nicknameUpdateToken = _messenger.Subscribe<NicknameUpdatedMessage>(OnNicknameUpdated);
            }
            else
            {
                // On failure AccountTransactions stays empty, and the rebuild republishes
                // QueryTransactions from that empty source.
                TransactionLoadingState = TransactionState.Error;
                await UpdateFilteredTransactionList();
            }

            if (accountResponse.IsSuccess)
            {
                var parentAccountResponse = accountResponse.Value;
                // The first non-empty list wins, checked in this order: share, credit card,
                // mortgage, loan, joint. A joint account replaces the primary holder line on both
                // headers.
                BaseAccountInfo share = parentAccountResponse.ShareList?.FirstOrDefault();
                if (share == null)
                {
                    share = parentAccountResponse.CreditCardList?.FirstOrDefault();
                }
                if (share == null)
                {
                    share = parentAccountResponse.MortgageList?.FirstOrDefault();
                }
                if (share == null)
                {
                    share = parentAccountResponse.LoanList?.FirstOrDefault();
                }
                if (share == null)
                {
                    share = (parentAccountResponse.JointAccountList?.FirstOrDefault());

                    // Only a joint account that is a ShareInfo rewrites the holder line, as the
                    // localized account ID label followed by the primary holder.
                    var jointAccountShare = share as ShareInfo;
                    if (jointAccountShare != null)
                    {
                        var jointTitle = $"{StringServices.LocalizedString("AccountID")} {jointAccountShare.PrimaryAccountHolder}";

                        TransactionHeaderViewModel.PrimaryAccountHolder = jointTitle;
                        HeaderViewModel.PrimaryAccountHolder = jointTitle;
                    }
                }
                // When no list yields an account, the passed account and its info rows stay as
                // they were.
                if (share != null)
                {
                    _account = share;
                    AccountInfos = _account.GetAccountInfo();
                }
            }

            // Sent after the possible swap, so the screen name uses the Id of the account resolved
            // above.
            SendTabAnalytics(TabPosition);
            
            IsLoading = false;
        }

        public override void Resume()
        {
            base.Resume();
            SendTabAnalytics(TabPosition);
        }

        public override void Dispose()
        {
            _pendingTransactionsCollectionChanged.Dispose();
            base.Dispose();
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Position 0 reports the details screen and position 1 the filter history screen, both
        /// keyed by the current account Id; any other position sends nothing.
        /// </summary>
        private void SendTabAnalytics(int tabPosition)
        {
            switch (tabPosition)
            {
                case 0:
                    _analyticsService.SendScreenName($"{_account.Id}/Details", _account.Id);
                    break;
                case 1:
                    _analyticsService.SendScreenName($"{_account.Id}/Filter/History", _account.Id);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every NicknameViewModel row takes the new nickname; when a row's Name equals the
        /// account-name key, the title becomes the nickname plus the prefixed ID, for example
        /// nickname N and ID Y give "N (Y)".
        /// </summary>
        private void OnNicknameUpdated(NicknameUpdatedMessage message)
        {
            foreach (AccountInfoViewModel infoViewModel in AccountInfos)
            {
                if (infoViewModel is NicknameViewModel)
                {
                    infoViewModel.Value = message.NewNickname;
                }

                if (String.IsNullOrEmpty(infoViewModel.Name))
                {
                    continue;
                }

                if (infoViewModel.Name.Equals(ShareAccountDetailKeys.AccountName))
                {
                    Title = message.NewNickname + $" ({_account.PrefixedAccountID})";
                }
            }
        }

        /// <summary>
        /// Appends to AccountTransactions without clearing it: pending transactions, marked Pending
        /// and sorted newest first, form one section, and posted transactions are split into day
        /// sections in the order the response gives them.
        /// </summary>
        private void FillSectionsWithTransactions(Models.API.Transactions.Response response)
        {
            if (response.PendingTransactions != null)
            {
                var pendingTransactions = new MvxObservableCollection<TransactionListViewModel>();

                foreach (var transaction in response.PendingTransactions.ToList().OrderByDescending(t => t.TransactionDate))
                {
                    transaction.Pending = true;
                    pendingTransactions.Add(new TransactionListViewModel(transaction, _account));
                }

                // An empty pending list adds no section at all.
                if (pendingTransactions.Count > 0)
                {
                    AccountTransactions.Add(new SectionViewModel<TransactionListViewModel>(pendingTransactions, StringServices.LocalizedString("TransactionsPending")));
                }
            }

            if (response.Transactions != null)
            {
                var transactions = new MvxObservableCollection<TransactionListViewModel>();

                // Holds the day of the open section, seeded from the first transaction; for days
                // A, A, B, A in response order this yields sections A with two items, B with one
                // and A with one.
                DateTime? currentSection = null;
                foreach (var transaction in response.Transactions)
                {
                    if (currentSection == null)
                    {
                        currentSection = transaction.TransactionDate;
                    }
                    // Year is compared as well, because day-of-year alone repeats from one year to
                    // the next.
                    if (currentSection?.DayOfYear != transaction.TransactionDate.DayOfYear
                        || currentSection?.Year != transaction.TransactionDate.Year)
                    {
                        AccountTransactions.Add(new SectionViewModel<TransactionListViewModel>(transactions, currentSection?.ToSectionHeader()));
                        transactions = new MvxObservableCollection<TransactionListViewModel>();
                        currentSection = transaction.TransactionDate;
                    }
                    transactions.Add(new TransactionListViewModel(transaction, _account));

                }

                // Flushes the last open section, which the loop never adds itself.
                if (transactions.Any())
                {
                    AccountTransactions.Add(new SectionViewModel<TransactionListViewModel>(transactions, currentSection?.ToSectionHeader()));
                }
            }

            // Not awaited; the rebuild runs on a pool thread once all sections are in place.
            UpdateFilteredTransactionList();
        }

        /// <summary>
        /// A messenger callback, hence async void; the filter is stored before the rebuild so the
        /// run reads the new one, and the analytics event then names which filter kinds are active.
        /// </summary>
        private async void OnTransactionFilterUpdated(FilterTransactionsViewModel.TransactionFilterUpdatedMessage message)
        {
            _currentFilter = message.Filter;

            FilterLabelText = HasFilter(_currentFilter) ? StringServices.LocalizedString("FilterDialogLabelApplied") : StringServices.LocalizedString("FilterDialogLabelDefault");

            await UpdateFilteredTransactionList();

            Dictionary<string, string> parameters = new Dictionary<string, string>()
            {
                {"Filters", FilterLabelingText(_currentFilter) }
            };

            _analyticsService.SendEvent("Filter", "ApplyFilterClick", null, parameters);
        }

        /// <summary>
        /// Runs FilterQueryValue on a pool thread; callers that do not await it get no ordering,
        /// which the token swap inside FilterQueryValue handles.
        /// </summary>
        private Task UpdateFilteredTransactionList()
        {
            return Task.Run(() => FilterQueryValue());
        }

        private bool HasFilter(TransactionFilter filter)
        {
            return HasDateFilter(filter) || HasAmountFilter(filter) || HasCheckNumberFilter(filter);
        }

        /// <summary>
        /// In the Date and Description states the date part counts only when a day range other than
        /// NONE is chosen; in any other state it counts as active whatever the range.
        /// </summary>
        private bool HasDateFilter(TransactionFilter filter)
        {
            if (filter.FilterState == HistoryFilterState.Date || filter.FilterState == HistoryFilterState.Description)
            {
                return filter.HistoryDayRange != DayRange.NONE;
            }
            return true;
        }

        /// <summary>
        /// A bound of zero means unset, so either bound being nonzero marks the filter active.
        /// </summary>
        private bool HasAmountFilter(TransactionFilter filter)
        {
            return filter.AmountRange.From != 0 || filter.AmountRange.To != 0;
        }

        private bool HasCheckNumberFilter(TransactionFilter filter)
        {
            return filter.CheckNumRange.From != 0 || filter.CheckNumRange.To != 0;
        }

        /// <summary>
        /// For example, a Date state with a thirty-day range and a nonzero amount bound gives
        /// "Date, Amount"; no active kind gives "No Filters".
        /// </summary>
        private string FilterLabelingText(TransactionFilter filter)
        {
            if (filter == null)
            {
                return "No Filters";
            }

            List<string> list = new List<string>();

            if (HasDateFilter(filter))
            {
                list.Add("Date");
            }
            if (HasAmountFilter(filter))
            {
                list.Add("Amount");
            }
            if (HasCheckNumberFilter(filter))
            {
                list.Add("Check Number");
            }
            if (list.Count > 0)
            {
                return String.Join(", ", list);
            }
            return "No Filters";
        }

        private void OnQueryTransactionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NoTransactionsTitle = QueryTransactions.Any() ? "" : StringServices.LocalizedString("AccountDetailsNoTransactions");
        }

        #endregion

        #region Service Response Handling Methods

        /// <summary>
        /// Only actionable rows respond to selection; other rows are ignored.
        /// </summary>
        private void OnAccountInfoSelected(AccountInfoViewModel infoViewModel)
        {
            if (infoViewModel is ActionableAccountInfoViewModel actionableInfoViewModel)
            {
                actionableInfoViewModel.SelectedCommand.Execute(null);
            }
        }

        private async Task OnTransactionSelected(TransactionListViewModel transactionListViewModel)
        {
            await transactionListViewModel.SelectedCommand.ExecuteAsync();
        }

        /// <summary>
        /// Ignored while the initial load is running; otherwise opens the filter screen with the
        /// current filter, which may still be null, and OnTransactionFilterUpdated picks up the
        /// result when the filter message arrives.
        /// </summary>
        private async Task OnUpdateFilter()
        {
            if (IsLoading)
            {
                return;
            }

            var parameters = new FilterTransactionsParameters(_currentFilter, _account.AccountTypeDescription);
            await _navigationService.Navigate<FilterTransactionsViewModel, FilterTransactionsParameters>(parameters);
        }

        #endregion

        #region Queries

        private string _queryString;

        private void FilterQueryValue()
        {
            var querySource = new CancellationTokenSource();
            // Exchange makes the swap atomic when runs overlap; the displaced run is cancelled and
            // stops at its next check.
            Interlocked.Exchange(ref _queryToken, querySource)?.Cancel();
            CancellationToken token = querySource.Token;

            // This check passes unless a newer run has already replaced this one. The checks
            // inside the loop can stop a run that a newer one has replaced.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Results build in a fresh collection, so the shown list changes in one ReplaceWith
            // rather than item by item.
            var filteredSectionsViewModel = new MvxObservableCollection<SectionViewModel<TransactionListViewModel>>();
            foreach (var group in AccountTransactions)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Each section is filtered by date range, then check number, then amount, then
                // loses items with a blank description; sections left empty are dropped.
                var validTransactions = FilterValues(FilterReferencedTransactions(group));

                if (validTransactions.Any())
                {
                    filteredSectionsViewModel.Add(new SectionViewModel<TransactionListViewModel>(validTransactions, group.SectionName));
                }
            }

            // This event is sent by each run that gets past the loop, including one cancelled just
            // before publishing.
            _analyticsService.SendEvent("Transactions", "ApplyFilter", null, null);

            lock (_queryResultLock)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                QueryTransactions.ReplaceWith(filteredSectionsViewModel);
            }
        }

        private List<TransactionListViewModel> FilterReferencedTransactions(SectionViewModel<TransactionListViewModel> value)
        {
            if (value.Items.Any())
            {
                // All three checks must pass for an item to stay; empty sections return a new
                // empty list.
                return value.Items.Where(item => CheckHistoryFilter(_currentFilter, item)).Where(item => CheckedCheckNumberFilter(_currentFilter, item)).Where(item => CheckAmountFilter(_currentFilter, item)).ToList();
            }
            return new List<TransactionListViewModel>();
        }

        private List<TransactionListViewModel> FilterValues(List<TransactionListViewModel> value)
        {
            if (value.Any())
            {
                return value.Where(item => HasValidDescription(item)).ToList();
            }
            return new List<TransactionListViewModel>();
        }

        private bool HasValidDescription(TransactionListViewModel item)
        {
            return !string.IsNullOrWhiteSpace(item.Description);
        }

        private bool CheckHistoryFilter(TransactionFilter filter, TransactionListViewModel item)
        {
            if (filter == null)
            {
                return true;
            }

            DayRange historyDayRange = filter.HistoryDayRange;
            switch (historyDayRange)
            {
                case DayRange.NONE:
                    return true;
                case DayRange.THIRTY:
                    // An item passes when its date is on or after the cutoff counted back from
                    // today; NONE passes every item and any unlisted range excludes every item.
                    return DateTime.Compare(HistoryFilterUtils.Get30DaysAgoDate(DateTime.Today), item.Date) <= 0;
                case DayRange.SIXTY:
                    return DateTime.Compare(HistoryFilterUtils.Get60DaysAgoDate(DateTime.Today), item.Date) <= 0;
                case DayRange.NINETY:
                    return DateTime.Compare(HistoryFilterUtils.Get90DaysAgoDate(DateTime.Today), item.Date) <= 0;
                default:
                    return false;
            }
        }

        private bool CheckedCheckNumberFilter(TransactionFilter filter, TransactionListViewModel item)
        {
            if (filter == null || filter.CheckNumRange == null)
            {
                return true;
            }

            // With both bounds zero every item passes; otherwise the check number must parse as an
            // int and lie between From and To inclusive, so with 100 to 200 the number "150"
            // passes while "250" or a blank number does not.
            bool condition = filter.CheckNumRange.From != 0;
            if (!condition && filter.CheckNumRange.To == 0)
            {
                return true;
            }

            if (int.TryParse(item.CheckNumber, out int checkNumberValue) && checkNumberValue >= filter.CheckNumRange.From)
            {
                return checkNumberValue <= filter.CheckNumRange.To;
            }

            return false;
        }

        private bool CheckAmountFilter(TransactionFilter filter, TransactionListViewModel item)
        {
            if (filter == null || filter.AmountRange == null)
            {
                return true;
            }

            // Both bounds zero means no amount filter and every item passes.
            bool condition1 = filter.AmountRange.From != 0;
            bool condition2 = filter.AmountRange.To != 0;

            if (!(condition1 || condition2))
            {
                return true;
            }

            var value = item.AmountValue;
            if (value >= filter.AmountRange.From && value <= filter.AmountRange.To)
            {
                return true;
            }

            // The mirrored negative range lets debits match by size: with From 10 and To 50, both
            // 20 and -20 pass, while 60 and -5 do not.
            if (value <= -filter.AmountRange.From && value >= -filter.AmountRange.To)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
