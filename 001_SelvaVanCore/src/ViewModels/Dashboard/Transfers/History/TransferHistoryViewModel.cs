/*
 * Shows a user's transfer history as sections grouped by day, with a live text search over them.
 * History comes from the repository on load and refresh, from a filtered service request when a
 * filter message carries both ranges, or from a messenger update. Each path rebuilds
 * TransferHistoryList through BuildTransferHistory and then calls PerformSearch. PerformSearch
 * copies the sections and matches them on a background task, which cancels any earlier search and
 * publishes its results into QueryTransfers on the main thread. A change subscription on
 * QueryTransfers keeps the empty-result title in step with those results.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.Specialized;

using SelvaVan.Core.Models.API.Transfer.History;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using SelvaVan.Core.Services.Core;

using SelvaVan.Core.Services;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Utilities;
using static SelvaVan.Core.Utilities.Load;
using SelvaVan.Core.Services.API.Transfer;

using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dialogs;

using MvvmCross.Core.Navigation;
using MvvmCross.Platform;

using MvvmCross.Platform.WeakSubscription;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryViewModel : LoadableViewModel, IScreenAnalytics, IFilterableViewModel<TransferHistoryFilter, TransferHistoryFiltersViewModel.TransferFilterUpdatedMessage>
    {
        private readonly ITransferHistoryRepository _transferRepository;
        private readonly ITransferService _transferService;

        #region Constructor

        /// <summary>
        /// Both messenger tokens are stored in fields because MvvmCross messenger subscriptions are
        /// weak by default, and a token that is not kept alive lets its handler stop firing.
        /// </summary>
        public TransferHistoryViewModel (IMvxMessenger messenger, ITransferHistoryRepository transferRepository, ITransferService transferService)
        {
            Title = ScreenTitle;
            _transferRepository = transferRepository;
            _transferHistoryListMessageToken = messenger.Subscribe<TransferHistoryUpdateMessage>(OnTransferHistoryUpdate);
            _filter = new TransferHistoryFilter();
            // The subscription is bound to the QueryTransfers instance that exists now. The search
            // therefore fills that collection with ReplaceWith rather than assigning a new one,
            // which would go unwatched.
            _transferHistoryFilteredMessageToken = new MvxNotifyCollectionChangedEventSubscription (QueryTransfers, OnSearchResultsUpdated);
            _transferService = transferService;
            UpdateFilterUserCommand = new AsyncUserCommand(DoUpdateFilterCommand);
            _updateFiltersToken = messenger.Subscribe<TransferHistoryFiltersViewModel.TransferFilterUpdatedMessage>(UpdateFilters); 
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Passing forceRefresh false leaves the repository free to reuse what it already holds.
        /// Refresh and a cleared filter pass true instead.
        /// </summary>
        public override async Task Initialize ()
        {
            await base.Initialize();
            TriggerScreenAnalytics(); 
            await LoadTransferHistory(forceRefresh: false);
        }

        public override void Resume ()
        {
            base.Resume();
            TriggerScreenAnalytics();
        }

		public override void Dispose()
		{
			// Releases the change subscription so QueryTransfers no longer calls
			// OnSearchResultsUpdated on this view model.
			_transferHistoryFilteredMessageToken.Dispose();

			base.Dispose();
		}

        #endregion

        #region Filter

        /// <summary>
        /// The filter is stored before anything else, so DoUpdateFilterCommand reopens the filter
        /// screen with it. A failed or empty filtered response clears the list, so no unfiltered
        /// rows remain. A filter missing either range falls back to the full history with a forced
        /// refresh.
        /// </summary>
        public async void UpdateFilters(TransferHistoryFiltersViewModel.TransferFilterUpdatedMessage updateMessage)
        {
            _filter = updateMessage.Filter;

            IsLoading = true;
            if (FilterContainsValidData(_filter))
            {
                FilterLabelText = StringServices.LocalizedString("filter_selected_txt");

                // FilterContainsValidData has already confirmed that both ranges are non-null, so
                // reading From and To here cannot hit a null range.
                Result<Response> response = await Load.Post(new Request {
                    StartDate = _filter.HistoryDateRange.From,
                    EndDate = _filter.HistoryDateRange.To,
                    AmountFrom = _filter.AmountRange.From,
                    AmountTo = _filter.AmountRange.To
                }).WithOptions(ProxyOptions.EnabledLoadableProperty(this)).Call(_transferService.FilterTransferHistory);

                // IsSuccess is tested first, so Value is only read on a successful result.
                if (response.IsSuccess && response.Value.Transfers.Any())
                {
                    TransferHistoryList.ReplaceWith(BuildTransferHistory(response.Value.Transfers));
                }
                else
                {
                    TransferHistoryList.Clear();
                }
                await PerformSearch();
            }
            else
            {
                FilterLabelText = StringServices.LocalizedString("filter_unselected_txt");
                await LoadTransferHistory(forceRefresh: true);
            }
            IsLoading = false;
        }

        public ICommand RefreshCommand => new MvxAsyncCommand(OnRefreshCommand);

        /// <summary>
        /// Refresh drops the filter entirely rather than reapplying it, and resets the label, so
        /// the next filter screen starts empty.
        /// </summary>
        private async Task OnRefreshCommand()
        {
            _filter = new TransferHistoryFilter();
            FilterLabelText = StringServices.LocalizedString("filter_unselected_txt");
            await LoadTransferHistory(forceRefresh: true);
        }

        /// <summary>
        /// Taps made while a load is running are ignored. The current filter is handed over so the
        /// filter screen starts from it.
        /// </summary>
        public async Task DoUpdateFilterCommand()
        {
            if (!IsLoading)
            {
                TransferHistoryFilterParameters parameters = new TransferHistoryFilterParameters(_filter);
                await _navigationService.Navigate<TransferHistoryFiltersViewModel, TransferHistoryFilterParameters>(parameters);
            }
        }

        /// <summary>
        /// A filter counts only when it carries both a date range and an amount range, which the
        /// filtered request reads.
        /// </summary>
        public bool FilterContainsValidData(TransferHistoryFilter filter)
        {
            return filter.HistoryDateRange != null && filter.AmountRange != null;
        }

        #endregion

        #region Load

        /// <summary>
        /// Unlike the filtered path, a failed or empty response here leaves TransferHistoryList
        /// unchanged. The search still reruns, so QueryTransfers matches whatever list is current.
        /// </summary>
        private async Task LoadTransferHistory(bool forceRefresh) {
            IsLoading = true;
            Result<Response> response = await Load.Get().WithOptions(ProxyOptions.EnabledLoadableProperty(this)).Call(_transferRepository.FetchTransferHistory, forceRefresh);

            if (response.IsSuccess && response.Value.Transfers.Any())
            {
                TransferHistoryList.ReplaceWith(BuildTransferHistory(response.Value.Transfers));
            }
            await PerformSearch();

            IsLoading = false;
        }

        public ICommand ItemSelectedCommand => new MvxAsyncCommand<TransferHistoryRowViewModel>(DoItemSelected);

        /// <summary>
        /// Delegates to the row's own command, which opens the detail screen for that row's
        /// HistoryInfo.
        /// </summary>
        public async Task DoItemSelected(TransferHistoryRowViewModel item)
        {
            await item.SelectedCommand.ExecuteAsync();
        }

        #endregion

        #region Search

        private MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>> _transferHistoryList = new MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>>();
        public MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>> TransferHistoryList
        {
            get => _transferHistoryList;
            set => SetProperty(ref _transferHistoryList, value);
        }

        /// <summary>
        /// Holds the sections that match QueryString. With a blank query every row passes
        /// SearchFilter, so this mirrors TransferHistoryList section by section.
        /// </summary>
        private MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>> _quertTransfers = new MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>>();
        public MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>> QueryTransfers
        {
            get => _quertTransfers;
            set => SetProperty(ref _quertTransfers, value);
        }

        private string _queryString = "";

        /// <summary>
        /// Every change starts a new search without awaiting it. Each new search cancels the one
        /// before it, so fast typing publishes only the latest result.
        /// </summary>
        public string QueryString
        {
            get => _queryString;
            set
            {
                SetProperty(ref _queryString, value);
                PerformSearch();
            }

        }
        public string SearchPlaceholder => StringServices.LocalizedString("transfer_history_search_placeholder_txt");

        private MvxSubscriptionToken _transferHistoryListMessageToken;
        private MvxNotifyCollectionChangedEventSubscription _transferHistoryFilteredMessageToken;

        private void OnTransferHistoryUpdate(TransferHistoryUpdateMessage historyUpdateMessage)
        {
            if (historyUpdateMessage.HistoryInfos.Any())
            {
                // An update with no items is ignored and the existing list is kept. A non-empty
                // update assigns a whole new collection, so bindings see a property change rather
                // than item changes.
                TransferHistoryList = BuildTransferHistory(historyUpdateMessage.HistoryInfos);
                // If the query is searchable with the new TransferHistoryList then query them
                PerformSearch();
            }
        }

        private Task PerformSearch()
        {
            // The sections are copied on the calling thread so the search never walks a list
            // that is being replaced.
            _searchSections = TransferHistoryList.ToList();
            return Task.Run(RunSearchTask);
        }

        private List<SectionViewModel<TransferHistoryRowViewModel>> _searchSections = new List<SectionViewModel<TransferHistoryRowViewModel>>();

        /// <summary>
        /// Holds the source of the most recent search. Each search swaps in its own source and
        /// cancels the one it displaced.
        /// </summary>
        private CancellationTokenSource _searchToken = new CancellationTokenSource();

        private void RunSearchTask()
        {
            var searchToken = new CancellationTokenSource();
            // The atomic exchange means each search cancels exactly its predecessor, and only the
            // newest stays live. For example, search A stores token A; search B swaps in B and
            // cancels A, so A stops at its next check and never publishes.
            Interlocked.Exchange(ref _searchToken, searchToken).Cancel();
            var token = searchToken.Token;

            while (token.IsCancellationRequested){
                return;
            }

            var matchedTransfers = new MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>>();
            // The field is read once, so a later PerformSearch can replace the copy without
            // disturbing this loop.
            var sections = _searchSections;

            foreach (var section in sections)
            {
                while (token.IsCancellationRequested)
                {
                    return;
                }

                // When a section's Name starts with the query, ignoring case, the whole section is
                // kept unfiltered. An empty query skips this branch and falls through to row
                // matching, where every row passes.
                if (!string.IsNullOrEmpty(QueryString) && section.Name.ToLower().StartsWith(QueryString.ToLower()))
                {
                    matchedTransfers.Add(section);
                    continue;
                }

                var matchedSectionRowTransfers = section.Items.Where(SearchFilter).ToList();
                if(matchedSectionRowTransfers.Any()){
                    // Matching rows go into a new section with the same SectionName, so the
                    // sections in TransferHistoryList are never trimmed.
                    matchedTransfers.Add(new SectionViewModel<TransferHistoryRowViewModel>(matchedSectionRowTransfers, section.SectionName));
                }
            }

            // The token is checked again on the main thread because a newer search may start
            // between the end of the loop and this dispatch running.
            InvokeOnMainThread(() =>
            {
                if (!token.IsCancellationRequested)
                {
                    QueryTransfers.ReplaceWith(matchedTransfers);
                }
            });
        }

        /// <summary>
        /// Checks are made in order: blank query, payee text, payor text, a parsed date, the amount
        /// digits, then the section header text. The first hit wins. The payee and payor text
        /// includes the "To " and "From " prefixes, so the query "to" matches every row.
        /// </summary>
        private bool SearchFilter(TransferHistoryRowViewModel history)
        {
            if (string.IsNullOrWhiteSpace(QueryString))
                return true;
            
            var hasPayeename = history.PayeeName.ToLower().Contains(QueryString.ToLower());
            if (hasPayeename)
                return true;

            var hasPayorname = history.PayorName.ToLower().Contains(QueryString.ToLower());
            if (hasPayorname)
                return true;

            if(DateTimeExtensions.TryHardParse(QueryString, out DateTime searchDateQuery))
            {
                // The parsed value is cut to its date, while ProcessDate is compared as stored, so
                // a match also needs ProcessDate's time part to be midnight.
                if (history.HistoryInfo.ProcessDate == searchDateQuery.Date)
                {
                    return true;
                }
            }

            // Empty strings are always "contained" in strings
            if (history.Amount.Replace("$", "").Replace(",", "").Contains(QueryString.Replace("$", "").Replace(",","")))
                return true;

            if (history.HistoryInfo.ProcessDate.ToSectionHeader().ToLower().Contains(QueryString.ToLower()))
                return true;

            return false;
        }

        /// <summary>
        /// Formats one history entry into display strings once, at construction. SearchFilter
        /// matches against these strings, not against the raw values in HistoryInfo.
        /// </summary>
        public class TransferHistoryRowViewModel : RowViewModel 
        {
            public TransferHistoryInfo HistoryInfo;
            /// <summary>
            /// Resolved once for every row when the type is first used, so the navigation service
            /// must be registered in the container before the first row is built.
            /// </summary>
            protected static readonly IMvxNavigationService _navigationService = Mvx.Resolve<IMvxNavigationService>();

            public TransferHistoryRowViewModel(TransferHistoryInfo transferHistoryInfo) : base(true, false)
            {
                HistoryInfo = transferHistoryInfo;
                // Formatted as US currency, so 1234.5 becomes "$1,234.50". This is the form
                // SearchFilter strips before comparing amounts.
                Amount = transferHistoryInfo.Amount.ToString("C", Culture.USEnglish);
                PayorName = $"From {transferHistoryInfo.FromAccount}";
                PayeeName = $"To {transferHistoryInfo.ToAccount}";
                Status = transferHistoryInfo.HistoryStatus;
            }

            private string _amount;
            public string Amount
            {
                get { return _amount; }
                set { SetProperty(ref _amount, value); }
            }

            private string _payeeName;
            public string PayeeName
            {
                get { return _payeeName; }
                set { SetProperty(ref _payeeName, value); }
            }

            private string _payorName;
            public string PayorName
            {
                get { return _payorName; }
                set { SetProperty(ref _payorName, value); }
            }

            private string _status;
            public string Status
            {
                get { return _status; }
                set { SetProperty(ref _status, value); }
            }

            public MvxAsyncCommand SelectedCommand => new MvxAsyncCommand(DoSelectedCommand);

            protected async Task DoSelectedCommand()
            {
                var parameters = new TransferHistoryDetailParameters(HistoryInfo);
                await _navigationService.Navigate<TransferHistoryDetailViewModel, TransferHistoryDetailParameters>(parameters);
            }
        }

        /// <summary>
        /// Sorts newest first and groups consecutive items that share a calendar day, titling each
        /// group with that day's ToSectionHeader. For example, two items on one day and one on the
        /// day before give two sections, the first holding two rows. Empty input returns an empty
        /// collection.
        /// </summary>
        private MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>> BuildTransferHistory(IList<TransferHistoryInfo> history)
        {
            var candidateHistory = new MvxObservableCollection<SectionViewModel<TransferHistoryRowViewModel>>();
            DateTime? currentDate = null;
            MvxObservableCollection<TransferHistoryRowViewModel> container = new MvxObservableCollection<TransferHistoryRowViewModel>();
            foreach (var item in history.ToList().OrderByDescending(kp => kp.ProcessDate))
            {
                if (currentDate == null)
                {
                    currentDate = item.ProcessDate;
                }
                // Year is compared as well as DayOfYear because the same day number recurs every
                // year.
                if  (currentDate?.DayOfYear != item.ProcessDate.DayOfYear || currentDate?.Year != item.ProcessDate.Year)
                {
					candidateHistory.Add(new SectionViewModel<TransferHistoryRowViewModel>(container, currentDate?.ToSectionHeader()));
                    container = new MvxObservableCollection<TransferHistoryRowViewModel>();
                    currentDate = item.ProcessDate;
                }
                container.Add(new TransferHistoryRowViewModel(item));
            }
            // The loop only emits a section when the day changes, so the last group is added here.
            if (container.Count > 0)
            {
                candidateHistory.Add(new SectionViewModel<TransferHistoryRowViewModel>(container, currentDate?.ToSectionHeader()));
            }
            return candidateHistory;
        }

		void OnSearchResultsUpdated (object sender, NotifyCollectionChangedEventArgs e)
		{
			// Any result clears the title. No results shows the localized not-found text.
			NoTransactionsTitle = QueryTransfers.Any() ? "" : StringServices.LocalizedString("transfers_no_transfers_found_txt");
		}

        public string ScreenTitle => StringServices.LocalizedString ("transfer_history_heading_txt");

        public override string HelpKey => "help_transfers_history";

        private string _noTransactionsTitle = "";
        public string NoTransactionsTitle
        {
            get => _noTransactionsTitle;
            set => SetProperty(ref _noTransactionsTitle, value);
        }

        #endregion

        #region Filter Search

        /// <summary>
        /// Field initializers run before the constructor body, so the label starts in its
        /// unselected state.
        /// </summary>
        private string _filterLabelText = StringServices.LocalizedString("filter_unselected_txt");
        public string FilterLabelText
        {
            get => _filterLabelText;
            set => SetProperty(ref _filterLabelText, value);
        }

        private MvxSubscriptionToken _updateFiltersToken;

        private AsyncUserCommand _updateFilterUserCommand = AsyncUserCommand.Default;
        public AsyncUserCommand UpdateFilterUserCommand
        {
            get
            {
                return _updateFilterUserCommand;
            }
            set
            {
                SetProperty(ref _updateFilterUserCommand, value);
            }
        }

        /// <summary>
        /// The active filter, replaced by each filter message and reset by refresh. The constructor
        /// sets it to an empty filter.
        /// </summary>
        private TransferHistoryFilter _filter;


        #endregion

        #region Analytics

        public void TriggerScreenAnalytics()
        {
        }

        #endregion
    }
}
