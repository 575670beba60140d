/*
 * Loads bill pay history, groups it into per-day sections and narrows those sections by a
 * free-text search and a date-and-amount filter. Initialize and RefreshCommand call DoGetPayments,
 * and a filter message from the filter screen calls UpdateFilters; either path fills
 * AggregatePaymentList through AggregatePaymentsByDate. HandleSearchFilter then derives
 * QueryPayments from AggregatePaymentList, so that search step must run after every reload, and
 * NoTransactionsTitle follows the contents of QueryPayments. The current filter lives in _filter
 * and is handed to the filter screen.
 */
using System;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services.Core;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Windows.Input;
using MvvmCross.Platform.WeakSubscription;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Collections.Generic;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.Extensions;
using System.Linq;
using System.Threading;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.API.SecureMessages;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
    public partial class BillPayHistoryViewModel : LoadableViewModel, IScreenAnalytics, IFilterableViewModel<BillPayAggregateHistoryFilter, BillPayHistoryFiltersAggregateViewModel.BillPayAggregateHistoryFilterUpdatedMessage>
	{
		private readonly IMvxMessenger _messenger;
		private readonly IBillPayHistoryV2Repository _billPayHistoryV2Repository;
        private readonly IBillPayService _billPayService;
		private readonly IBillPayeeAccountsRepository _payeeAccountsRepository;
		private readonly MvxNotifyCollectionChangedEventSubscription _notifyCollectionChangedEventSubscription;
        /// <summary>
        /// Resets the filter to its default and the label to the call to action, then reloads with
        /// true as the refresh flag for the repository; each read of the property builds a new
        /// command.
        /// </summary>
        public ICommand RefreshCommand => new MvxAsyncCommand(() => { _filter = new BillPayAggregateHistoryFilter(); FilterLabelText = "Filters_CallToAction".LocalizedString(); return DoGetPayments(true); });

        public override string HelpKey => nameof(BillPayHistoryViewModel);
		/// <summary>
		/// Kept in a field because an MvvmCross messenger subscription lasts only while its token
		/// is held.
		/// </summary>
		MvxSubscriptionToken _billPayFilterUpdatedMessageToken;

        BillPayAggregateHistoryFilter _filter;

		public string ScreenTitle => "BillPayHistory_Title".LocalizedString();
        public string SearchPlaceholder => "BillPayHistory_SearchPlaceholderText".LocalizedString();
        /// <summary>
        /// Shared by concurrent searches: each new search swaps in its own source and cancels the
        /// one it replaces.
        /// </summary>
        CancellationTokenSource _onSearchQueryChangedCts = new CancellationTokenSource();
        private MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> _aggregatePaymentList = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();
        public MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> AggregatePaymentList
        {
            get => _aggregatePaymentList;
            set => SetProperty(ref _aggregatePaymentList, value);
        }

        MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> _queryPayments = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();
        public MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> QueryPayments
        {
            get => _queryPayments;
            set => SetProperty(ref _queryPayments, value);
        }

        private string _queryString = "";
        public string QueryString
        {
            get => _queryString;
            set
            {
                SetProperty(ref _queryString, value);
                // Fire-and-forget: each keystroke starts a background search, and an older search
                // is cancelled by the newer one.
                _ = OnSearchQueryChanged();
            }
        }
        private string _noTransactionsTitle;
        public string NoTransactionsTitle
        {
            get => _noTransactionsTitle;
            set => SetProperty(ref _noTransactionsTitle, value);
        }

        private string _filterLabelText = "Filters_CallToAction".LocalizedString();
        public string FilterLabelText
        {
            get => _filterLabelText;
            set => SetProperty(ref _filterLabelText, value);
        }

        private AsyncUserCommand _updateFilterUserCommand = AsyncUserCommand.Default;
		public AsyncUserCommand UpdateFilterUserCommand
		{ 
			get => _updateFilterUserCommand;
			set => SetProperty(ref _updateFilterUserCommand, value);
		}
		IList<BillPayee> _billPayees = new List<BillPayee>();
		public IList<BillPayee> BillPayees
		{ 
			get => _billPayees;
			set => SetProperty(ref _billPayees, value);
		}
        public ICommand ItemSelectedCommand => new MvxAsyncCommand<BillPayHistoryRowViewModel>(DoItemSelected);
        public BillPayHistoryViewModel(
			IMvxMessenger messenger, 
			IBillPayHistoryV2Repository billPayHistoryV2Repository, 
			IBillPayService billPayService,
			IBillPayeeAccountsRepository payeeAccountsRepository
		)
		{
			_messenger = messenger;
			_billPayHistoryV2Repository = billPayHistoryV2Repository;
            _billPayService = billPayService;
			_payeeAccountsRepository = payeeAccountsRepository;

			_filter = new BillPayAggregateHistoryFilter();

			// The handler is bound to the collection instance that exists now, so search results
			// are written into it with ReplaceWith rather than by assigning a new collection.
			_notifyCollectionChangedEventSubscription = 
                new MvxNotifyCollectionChangedEventSubscription(QueryPayments, CollectionChangeEventHandler);
			
			Title = ScreenTitle;

			UpdateFilterUserCommand = new AsyncUserCommand(DoUpdateFilterCommand);
            // Filter changes made on the filter screen reach this view model through this
            // subscription and are handled in UpdateFilters.
            _billPayFilterUpdatedMessageToken = _messenger.Subscribe<BillPayHistoryFiltersAggregateViewModel.BillPayAggregateHistoryFilterUpdatedMessage>(UpdateFilters);
		}
        public override async Task Initialize()
        {
            await base.Initialize();
            await DoGetPayments(false);
        }

        public override void Resume()
        {
            base.Resume();
            TriggerScreenAnalytics();
        }

        public override void Dispose()
        {
            _notifyCollectionChangedEventSubscription.Dispose();
            base.Dispose();
        }

        public void TriggerScreenAnalytics()
        {
        }

        /// <summary>
        /// Message handler, so it is async void. A usable filter posts its date and amount ranges
        /// to the service and replaces or clears the list. Otherwise the label reverts and the
        /// unfiltered history is reloaded without the refresh flag.
        /// </summary>
        public async void UpdateFilters(BillPayHistoryFiltersAggregateViewModel.BillPayAggregateHistoryFilterUpdatedMessage updateMessage)
        {
            _filter = updateMessage.Filter;
            IsLoading = true;

            if (FilterContainsValidData(_filter))
            {
                FilterLabelText = "TableFilter_UpdateFilters".LocalizedString();

                var aggregateHistory = await Load.Post(new Request
                {
                    StartDate = _filter.HistoryDateRange.From,
                    EndDate = _filter.HistoryDateRange.To,
                    AmountFrom = _filter.AmountRange.From,
                    AmountTo = _filter.AmountRange.To
                })
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_billPayService.PostFilteredPaymentHistoryV2).ConfigureAwait(false);

                // An empty result still clears the list, so the screen shows no rows rather than
                // stale unfiltered ones.
                if (aggregateHistory.IsSuccess && aggregateHistory.Value.Info.Any())
                {
                    AggregatePaymentList.ReplaceWith(AggregatePaymentsByDate(aggregateHistory.Value.Info, BillPayees));
                }
                else
                {
                    AggregatePaymentList.Clear();
                }

                // Rebuilds QueryPayments so the current search text applies to the newly filtered
                // sections.
                await OnSearchQueryChanged();
            }
            else
            {
                FilterLabelText = "Filters_CallToAction".LocalizedString();
                await DoGetPayments(false);
            }

            IsLoading = false;
        }

		/// <summary>
		/// On a failed or empty fetch AggregatePaymentList is left as it was, but the search still
		/// reruns over it. Payees are fetched only when there are payments, because rows use them
		/// to resolve payee details.
		/// </summary>
		private async Task DoGetPayments(bool refresh)
		{
			IsLoading = true;
			Task<Result<global::SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Response>> aggregatedTask;
            aggregatedTask = Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_billPayHistoryV2Repository.FetchBillPayAggregateHistory, refresh);
            
            var aggregateHistory = await aggregatedTask.ConfigureAwait(false);
			if (aggregateHistory.IsSuccess && aggregateHistory.Value.Payments.Any())
			{
				BillPayees = await FetchBillPayees();
				AggregatePaymentList.ReplaceWith(AggregatePaymentsByDate(aggregateHistory.Value.Info, BillPayees));
			}
            await OnSearchQueryChanged();
			IsLoading = false;
		}

		/// <summary>
		/// Loads the member's payees from the repository's cache; a failed load keeps the payees
		/// already held.
		/// </summary>
		private async Task<IList<BillPayee>> FetchBillPayees()
		{
			var response = await Load.Get()
				.WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call<bool, global::SelvaVan.Core.Models.API.BillPay.Payees.Response>(_payeeAccountsRepository.FetchAccounts, false)
				.ConfigureAwait(false);

			return response.IsSuccess && response.Value.Accounts != null ? response.Value.Accounts : BillPayees;
		}

        private async Task OnSearchQueryChanged()
        {
            // Runs the search on the thread pool so long lists do not block the caller.
            await Task.Run(()=>HandleSearchFilter());
        }

        private void HandleSearchFilter()
        {
            // Every search gets its own token. Swapping it in atomically and cancelling the
            // previous one means only the newest search can reach ReplaceWith, even when several
            // overlap.
            var searchCts = new CancellationTokenSource();
            var previousCts = Interlocked.Exchange(ref _onSearchQueryChangedCts, searchCts);
            if (previousCts != null)
            {
                previousCts.Cancel();
            }

            var token = searchCts.Token;

            if (token.IsCancellationRequested)
            {
                return;
            }

            var queryResults = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();
            // Checked once per section and again before publishing, so a superseded search stops
            // early and leaves QueryPayments untouched.
            foreach (var section in AggregatePaymentList)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // When the query is a prefix of the section's Name, ignoring case, the whole
                // section is kept with all its rows. Otherwise only the matching rows are kept, in
                // a new section with the same SectionName.
                if(!string.IsNullOrEmpty(QueryString) && section.Name.ToLower().StartsWith(QueryString.ToLower(), StringComparison.CurrentCulture))
                {
                        queryResults.Add(section);
                        continue;
                }

                List<BillPayHistoryRowViewModel> matchingRows = section.Items.Where(row => MatchesQuery(row)).ToList();

                if (matchingRows.Any())
                {
                    queryResults.Add(new SectionViewModel<BillPayHistoryRowViewModel>(matchingRows, section.SectionName, null));
                }
            }

            if (token.IsCancellationRequested)
            {
                return;
            }

            QueryPayments.ReplaceWith(queryResults);
        }

		public async Task DoUpdateFilterCommand()
		{
            // Ignored while a load is running, so the filter screen opens only on settled data.
            if(IsLoading) return;

			// The filter screen starts from the current filter, and its result returns through the
			// messenger subscription.
			var param = new BillPayHistoryFiltersAggregateParameters(_filter);
			await _navigationService.Navigate<BillPayHistoryFiltersAggregateViewModel, BillPayHistoryFiltersAggregateParameters>(param);
		}

		/// <summary>
		/// A filter in the DEFAULT state, or one missing either range, counts as no filter.
		/// UpdateFilters reads From and To on both ranges, so both must be present.
		/// </summary>
		public bool FilterContainsValidData(BillPayAggregateHistoryFilter filter)
		{
			if (filter.FilterState == HistoryFilterState.DEFAULT)
				return false;

			return filter.HistoryDateRange != null && filter.AmountRange != null;
		}

        #region Filtering Helpers

        /// <summary>
        /// Sorts newest first, then walks the payments and starts a new section whenever the
        /// calendar day changes, matched by DayOfYear and Year. Example: two payments on one day
        /// and one on an earlier day give two sections of two rows and one row. An empty input
        /// returns an empty collection.
        /// </summary>
        private MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> AggregatePaymentsByDate(IList<PaymentHistoryV2Info> payments, IList<BillPayee> billpayees)
		{
			var result = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();
			var groupedByDate = from pay in payments
								orderby pay.WithdrawDate descending
								select pay;
			DateTime? outerDate = null;
			MvxObservableCollection<BillPayHistoryRowViewModel> aggregatedPayments = new MvxObservableCollection<BillPayHistoryRowViewModel>();
			foreach (var payment in groupedByDate)
			{
				// The first payment sets the running date, so it never closes an empty section.
				if (outerDate == null)
					outerDate = payment.WithdrawDate;
				if ((outerDate?.DayOfYear != payment.WithdrawDate.DayOfYear
					|| outerDate?.Year != payment.WithdrawDate.Year)
					|| outerDate == null)
				{
					result.Add(new SectionViewModel<BillPayHistoryRowViewModel>(aggregatedPayments,
						outerDate != null ? ((DateTime)outerDate).ToSectionHeader() : null, null));

					aggregatedPayments = new MvxObservableCollection<BillPayHistoryRowViewModel>();
					outerDate = payment.WithdrawDate;
				}
				aggregatedPayments.Add(new BillPayHistoryRowViewModel(payment, billpayees));
			}
			// Closes the last day's group, which the loop never flushes.
			if (aggregatedPayments.Count > 0)
				result.Add(new SectionViewModel<BillPayHistoryRowViewModel>(aggregatedPayments, outerDate != null ? ((DateTime)outerDate).ToSectionHeader() : null, null));

			return result;
		}

        /// <summary>
        /// Checks, in order: payee id, from-account, an exact parsed date, amount digits, the
        /// section header text and the optional nickname. All text checks ignore case, and an empty
        /// or whitespace query matches every row.
        /// </summary>
        private bool MatchesQuery(BillPayHistoryRowViewModel row)
		{
			if (string.IsNullOrWhiteSpace(QueryString)) return true;

			if (row.ToPayeeId.ToLower().Contains(QueryString.ToLower())) return true;
			if (row.FromAccount.ToLower().Contains(QueryString.ToLower())) return true;

			// If query text is date, compare date
			if (DateTimeExtensions.TryHardParse(QueryString, out var queryDate))
			{
				if (row.WithdrawDate == queryDate.Date)
					return true;
			}

			//amount
			if (row.Amount.Replace("$", "").Replace(".", "").Contains(QueryString.Replace("$", "").Replace(".", "")))
				return true;

			//date
			if (row.WithdrawDate.ToSectionHeader().ToLower().Contains(QueryString.ToLower())) return true;

			if (!string.IsNullOrEmpty(row.Nickname)) //nickname is not required
				if (row.Nickname.ToLower().Contains(QueryString.ToLower())) return true;

			return false;
		}

		private void CollectionChangeEventHandler(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The empty-state title is shown only when no section matched, and is blanked
			// otherwise.
			NoTransactionsTitle = QueryPayments.Any() ? "" : "TableFilter_NoTransactions".LocalizedString();
		}

		/// <summary>
		/// Delegates to the row's own SelectedCommand, so navigation for a payment is decided by
		/// the row.
		/// </summary>
		public async Task DoItemSelected(BillPayHistoryRowViewModel item)
		{
			await item.SelectedCommand.ExecuteAsync();
		}
        #endregion
    }
}
