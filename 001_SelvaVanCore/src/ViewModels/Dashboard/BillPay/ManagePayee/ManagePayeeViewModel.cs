/*
 * Drives a screen for one bill payee with two tabs: the payee's detail rows and its payment
 * history. Prepare stores the payee, and Initialize must run after it because it reads that payee
 * to build the rows and title, then loads recent payments. Fetched payments are grouped into day
 * sections in PayeePayments. A text query then copies matching rows into QueryPayments on a
 * background task, and each new query run cancels the one before it through a shared
 * CancellationTokenSource. Messenger subscriptions handle filter changes by refetching, payee list
 * updates by rebuilding the rows or closing, and delete confirmations, which are matched to a Guid
 * created when the delete dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.WeakSubscription;
using PaymentHistoryV2Request = SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Request;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
    /// <summary>
    /// MvvmCross passes the ManagePayeeParameters to Prepare before calling Initialize, which
    /// relies on _payee already being set.
    /// </summary>
    public class ManagePayeeViewModel : LoadableViewModel,
        IMvxViewModel<ManagePayeeParameters>,
        IFilterableViewModel<BillPayPayeeHistoryFilter, BillPayHistoryFiltersPayeeViewModel.BillPayPayeeHistoryFilterUpdatedMessage>
    {
        public override string HelpKey => "BILL_PAYMENT_MANAGE_PAYEE";

        /// <summary>
        /// The payee being shown. Prepare sets it, and OnNotifyBillPayeesUpdated replaces it with
        /// the matching instance from an update message.
        /// </summary>
        BillPayee _payee;

        /// <summary>
        /// The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
        /// default and stay alive only while their token is referenced.
        /// </summary>
        readonly MvxSubscriptionToken _tokenBillPayeeUpdate;
        readonly MvxSubscriptionToken _tokenDeletePayee;

        readonly IBillPayService _billPayService;

        readonly IBillPayeeAccountsRepository _billPayeeAccountsRepository;

        readonly IMvxMessenger _messenger;

        readonly IToastService _toastService;

        /// <summary>
        /// Guid.Empty until DoDeletePayeeUserCommand stores a fresh Guid for the dialog.
        /// DoDeletePayee checks incoming confirmations against it with IsConfirmed and resets it to
        /// Guid.Empty after a successful delete.
        /// </summary>
        Guid _payeeId;

        /// <summary>
        /// Watches the QueryPayments collection instance that exists at construction. The code
        /// therefore refills it with ReplaceWith rather than assigning a new collection, so
        /// NoTransactionsTitle stays in step.
        /// </summary>
        private readonly MvxNotifyCollectionChangedEventSubscription _queryPaymentsSubscription;
        private MvxSubscriptionToken _tokenUpdateFilters;

        /// <summary>
        /// The active history filter. DoUpdateFilterCommand passes it to the filter screen,
        /// UpdateFilters replaces it, and Initialize and DoRefreshCommand reset it to a filter
        /// holding only the PayeeId.
        /// </summary>
        private BillPayPayeeHistoryFilter _mFilter;

        public ObservableCollection<string> Titles {
            get => _titles;
            set => SetProperty(ref _titles, value);
        }

        /// <summary>
        /// Two localized tab headers; the second is the payment history header, at
        /// PaymentHistoryIndex 1.
        /// </summary>
        private ObservableCollection<string> _titles = new ObservableCollection<string>
            {StringServices.LocalizedString("disputes"), StringServices.LocalizedString("ManagePayee_PaymentHistoryHeader")};

        public ManagePayeeViewModel(IBillPayService billPayService,
            IMvxMessenger messenger,
            IBillPayeeAccountsRepository repository,
            IToastService toastService)
        {
            _billPayService = billPayService;
            _queryPaymentsSubscription = new MvxNotifyCollectionChangedEventSubscription(QueryPayments, QueriedPaymentsDidChange);

            _tokenDeletePayee = messenger.Subscribe<DeletePayeeConfirmationMessage>(DoDeletePayee);
            _tokenBillPayeeUpdate = messenger.Subscribe<NotifyBillPayeesUpdatedMessage>(OnNotifyBillPayeesUpdated);
            _tokenUpdateFilters = messenger.Subscribe<BillPayHistoryFiltersPayeeViewModel.BillPayPayeeHistoryFilterUpdatedMessage>(UpdateFilters);

            _billPayeeAccountsRepository = repository;
            _toastService = toastService;

            // Created here, whereas DeletePayeeUserCommand keeps AsyncUserCommand.Default until
            // Initialize runs.
            UpdateFilterUserCommand = new AsyncUserCommand(DoUpdateFilterCommand);

            _messenger = messenger;
        }

        public void Prepare(ManagePayeeParameters parameter)
        {
            _payee = parameter.Payee;
        }

		public override async Task Initialize()
		{
			await base.Initialize();

			// Replaces the default delete command. Its handler only opens the confirmation dialog;
			// the delete itself happens in DoDeletePayee.
			DeletePayeeUserCommand = new AsyncUserCommand(DoDeletePayeeUserCommand, "DELETE_PAYEE",
				enabled: true);

            _mFilter = new BillPayPayeeHistoryFilter {PayeeId = _payee.PayeeId};
            PayeeInfos = BuildPayeeInfos(_payee);
            // A null, empty or whitespace NickName falls back to PayeeName; for example, a
            // NickName of "  " gives the PayeeName as the title.
            Title = string.IsNullOrWhiteSpace(_payee.NickName) ? _payee.PayeeName : _payee.NickName;

            // The first history load uses the default date window, not _mFilter.
            await RefreshPayments();
		}

        /// <summary>
        /// Releases the three messenger subscriptions by token and can be called separately from
        /// Dispose.
        /// </summary>
        public void UnsubscribeAll()
        {
            _messenger.Unsubscribe<NotifyBillPayeesUpdatedMessage>(_tokenBillPayeeUpdate);
            _messenger.Unsubscribe<DeleteConfirmationMessage>(_tokenDeletePayee);
            _messenger.Unsubscribe<BillPayHistoryFiltersPayeeViewModel.BillPayPayeeHistoryFilterUpdatedMessage>(_tokenUpdateFilters);
        }

        public override void Dispose()
		{
            // Disposed first, so collection changes made during teardown no longer update
            // NoTransactionsTitle.
            _queryPaymentsSubscription.Dispose();

            _messenger.Unsubscribe<PayeeMessage>(_tokenBillPayeeUpdate);
            _messenger.Unsubscribe<DeleteConfirmationMessage>(_tokenDeletePayee);

            base.Dispose();
        }

        /// <summary>
        /// A new command is built on each get. Rows that are null or disabled are ignored, so the
        /// rows BuildPayeeInfos disables for GLOBAL payees open no edit screen.
        /// </summary>
        public ICommand RowSelectedCommand
        {
            get
            {
                return new MvxCommand<PayeeInfoViewModel>((PayeeInfoViewModel row) =>
                {
                    if (row != null && row.Enabled)
                    {
                        row.OnSelected();
                    }
                });
            }
        }

        /// <summary>
        /// Tab index 0 (PayeeInfoIndex) reports "Payee"; every other index reports "Transactions".
        /// </summary>
        public void SendAnalyticsInfoForTab(int tabIndex)
        {
            if (tabIndex == PayeeInfoIndex)
            {
                MvvmCross.Platform.Mvx.Resolve<IAnalyticsService>().SendScreenName("Payee", "viewed");
            } else {
                MvvmCross.Platform.Mvx.Resolve<IAnalyticsService>().SendScreenName("Transactions", "viewed");
            }
        }

        #region Filter for Payments

        public const int PaymentHistoryIndex = 1;
        public string SearchPlaceholder => StringServices.LocalizedString("SearchHistory");

        /// <summary>
        /// A new command is built on each get. Running it drops any active filter and reloads the
        /// default window.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new MvxAsyncCommand(DoRefreshCommand);
            }
        }

        string _noTransactionsTitle;
        public string NoTransactionsTitle
        {
            get { return _noTransactionsTitle; }
            set { SetProperty(ref this._noTransactionsTitle, value); }
        }

        /// <summary>
        /// Switches between the "ExpandToEditFilter" and "ClearFilter" texts depending on whether a
        /// filter with valid data is applied.
        /// </summary>
        string _filterLabelText = StringServices.LocalizedString("ExpandToEditFilter");
        public string FilterLabelText
        {
            get { return _filterLabelText; }
            set { SetProperty(ref this._filterLabelText, value); }
        }

        AsyncUserCommand _updateFilterUserCommand = AsyncUserCommand.Default;
        public AsyncUserCommand UpdateFilterUserCommand
        {
            get { return _updateFilterUserCommand; }
            set { SetProperty(ref _updateFilterUserCommand, value); }
        }

        /// <summary>
        /// Shared by all RunPaymentsQuery calls. Each call swaps in its own source and cancels the
        /// one it replaced.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        string _queryString = "";
        public string QueryString
        {
            get { return _queryString; }
            set
            {
                SetProperty(ref _queryString, value);
                // The returned Task is not awaited, so the setter returns at once while the query
                // runs on the thread pool. Setting the same value again still reruns the query.
                FilterPayments();
            }
        }

        /// <summary>
        /// _payeePayments backs QueryPayments, the filtered sections shown in the list;
        /// _unfilteredPayeePayments backs PayeePayments, the full sectioned result of the last
        /// fetch.
        /// </summary>
        MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> _payeePayments = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();
        public MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> QueryPayments
        {
            get { return _payeePayments; }
            set { SetProperty(ref _payeePayments, value); }
        }

        MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> _unfilteredPayeePayments = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();
        public MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> PayeePayments
        {
            get { return _unfilteredPayeePayments; }
            set { SetProperty(ref _unfilteredPayeePayments, value); }
        }

        public ICommand HistoryItemSelectedCommand
        {
            get
            {
                return new MvxAsyncCommand<BillPayHistoryRowViewModel>(DoHistoryItemSelected);
            }
        }

        /// <summary>
        /// Rebuilds _mFilter and the label first, so the list and the filter screen both return to
        /// the default state.
        /// </summary>
        async Task DoRefreshCommand()
        {
            _mFilter = new BillPayPayeeHistoryFilter {PayeeId = _payee.PayeeId};
            FilterLabelText = StringServices.LocalizedString("ExpandToEditFilter");
            await RefreshPayments();
        }

        /// <summary>
        /// If the call fails or returns no entries, PayeePayments keeps its previous sections, and
        /// the text query still runs again over them.
        /// </summary>
        private async Task RefreshPayments()
        {
            IsLoading = true;

            // The date window ends today and starts at a date HistoryFilterUtils computes from
            // today and NumberOfDaysInPast. Both amount bounds are 0.
            var requestBody = new PaymentHistoryV2Request
            {
                PayeeId = _payee.PayeeId,
                StartDate = HistoryFilterUtils.GetDaysAgoFromDate(DateTime.Today,
                    HistoryFilterUtils.NumberOfDaysInPast),
                EndDate = DateTime.Today,
                AmountFrom = default(decimal),
                AmountTo = default(decimal)
            };
            // Because of ConfigureAwait(false), the rest of this method can resume on a
            // thread-pool thread rather than the caller's.
            var result = await Load.Post(requestBody)
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_billPayService.PostPayeePaymentHistoryV2)
                .ConfigureAwait(false);
            if (result.IsSuccess && result.Value.Info.Count > 0)
            {
                PayeePayments.ReplaceWith(SectionPayeeTransferHistory(result.Value.Info, _payee));
            }

            await FilterPayments();
            IsLoading = false;
        }

        /// <summary>
        /// Runs the query over every section off the calling thread and returns a Task that
        /// completes when the query finishes.
        /// </summary>
        private Task FilterPayments()
        {
            return Task.Run(RunPaymentsQuery);
        }

        /// <summary>
        /// Sorts payments newest first and starts a new section each time the calendar day changes.
        /// For example, withdraw times of day 60 at 10:00, day 60 at 08:00 and day 59 give two
        /// sections with 2 and 1 rows. An empty input gives an empty result.
        /// </summary>
        private MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> SectionPayeeTransferHistory(IList<PaymentHistoryV2Info> transfers, BillPayee payee)
		{
			var ret = new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();

            // OrderByDescending is a stable sort, so payments with the same WithdrawDate keep the
            // order the service returned.
            var paymentList = transfers.ToList().OrderByDescending(t => t.WithdrawDate);

            DateTime? datePtr = null;
            var paymentGroup = new MvxObservableCollection<BillPayHistoryRowViewModel>();
			foreach (var trans in paymentList)
			{
				// Seeding with the first payment makes its own comparison equal, so no empty
				// section is emitted first.
				if (datePtr == null) datePtr = trans.WithdrawDate;

				// Year is compared as well as DayOfYear, so the same day number in two different
				// years starts a new section.
				if (datePtr?.DayOfYear != trans.WithdrawDate.DayOfYear || datePtr?.Year != trans.WithdrawDate.Year)
				{
                    // The finished group gets its header from the previous date before datePtr
                    // moves on to the new day.
                    ret.Add(new SectionViewModel<BillPayHistoryRowViewModel>(paymentGroup,
						datePtr?.ToSectionHeader()));

					// create a new group
					paymentGroup = new MvxObservableCollection<BillPayHistoryRowViewModel>();
					datePtr = trans.WithdrawDate;
				}

				paymentGroup.Add(new BillPayHistoryRowViewModel(trans, payee));
			}

			// Adds the last open group; the count check keeps an empty input from producing an
			// empty section.
			if (paymentGroup.Count > 0)
			{
			    ret.Add(new SectionViewModel<BillPayHistoryRowViewModel>(paymentGroup, datePtr?.ToSectionHeader()));
			}

			return ret;
		}

        /// <summary>
        /// Despite the name, no regex is used. It does substring checks on several fields, mostly
        /// case-insensitive, returns at the first match, and matches everything when the query is
        /// blank.
        /// </summary>
        private bool HistorySatisfiesRegex(BillPayHistoryRowViewModel payment)
        {
            if (String.IsNullOrWhiteSpace(QueryString)) return true;

            if (payment.ToPayeeId.ToLower().Contains(QueryString.ToLower()))
                return true;

            if (payment.FromAccount.ToLower().Contains(QueryString.ToLower()))
                return true;

            DateTime work;
            // The parsed date is compared for exact equality with WithdrawDate, so it matches only
            // when WithdrawDate has no time-of-day part.
            if (DateTimeExtensions.TryHardParse(QueryString, out work))
            {
                if (payment.WithdrawDate == work.Date)
                    return true;
            }

            // "$" and "," are stripped from both sides; for example, the query "1,200" becomes
            // "1200", which is contained in "$1,200.00" once that becomes "1200.00".
            if (payment.Amount
                    .Replace("$", "")
                    .Replace(",", "")
                    .Contains(QueryString.Replace("$", "").Replace(",", "")))
            {
                return true;
            }

            if (payment
                    .WithdrawDate.ToSectionHeader()
                    .ToLower()
                    .Contains(QueryString.ToLower()))
            {
                return true;
            }

            // Nickname can be null or empty, so it is checked before lowercasing; the fields
            // tested above are used without such a check.
            if (!String.IsNullOrEmpty(payment.Nickname) && payment.Nickname.ToLower().Contains(QueryString.ToLower()))
                return true;

            return false;

        }

        /// <summary>
        /// An async void messenger handler that receives the filter chosen on the filter screen.
        /// Unlike RefreshPayments, an empty or failed filtered fetch clears PayeePayments.
        /// </summary>
        public async void UpdateFilters(
            BillPayHistoryFiltersPayeeViewModel.BillPayPayeeHistoryFilterUpdatedMessage updateMessage)
        {
            _mFilter = updateMessage.Filter;
            IsLoading = true;

            /*
             * We only send events to call the PaymentHistoryFilter API if
             * the user has actually changed something.
             */
            if (FilterContainsValidData(_mFilter))
            {
                FilterLabelText = StringServices.LocalizedString("ClearFilter");
                // Both the date and amount bounds come from the filter; FilterContainsValidData
                // has already confirmed that both ranges are non-null.
                var request = new PaymentHistoryV2Request
                {
                    PayeeId = _payee.PayeeId,
                    StartDate = _mFilter.HistoryDateRange.From,
                    EndDate = _mFilter.HistoryDateRange.To,
                    AmountFrom = _mFilter.AmountRange.From,
                    AmountTo = _mFilter.AmountRange.To
                };
                var result = await Load.Post(request)
                    .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call(_billPayService.PostFilteredPaymentHistoryV2)
                    .ConfigureAwait(false);
                if (result.IsSuccess && result.Value.Info.Count > 0)
                {
                    PayeePayments.ReplaceWith(SectionPayeeTransferHistory(result.Value.Info, _payee));
                }
                else
                {
                    PayeePayments.Clear();
                }
                await FilterPayments();
            }
            else
            {
                FilterLabelText = StringServices.LocalizedString("ExpandToEditFilter");
                // A filter without valid data is handled like a refresh with the default window.
                await RefreshPayments();
            }

            IsLoading = false;
        }

        /// <summary>
        /// Ignored while a load is running. The result comes back through
        /// BillPayPayeeHistoryFilterUpdatedMessage to UpdateFilters, not through this await.
        /// </summary>
        public async Task DoUpdateFilterCommand()
        {
            if (IsLoading) return;
            var parameter = new BillPayHistoryFiltersPayeeParameters(_mFilter);
            await _navigationService.Navigate<BillPayHistoryFiltersPayeeViewModel, BillPayHistoryFiltersPayeeParameters>(parameter);
        }

        /// <summary>
        /// True only when FilterState is not DEFAULT and both HistoryDateRange and AmountRange are
        /// set.
        /// </summary>
        public bool FilterContainsValidData(BillPayPayeeHistoryFilter filter)
        {
            var state = filter.FilterState;

            if (state != HistoryFilterState.DEFAULT &&
                filter.HistoryDateRange != null &&
                filter.AmountRange != null)
            {
                return true;
            }

            return false;
        }

		void RunPaymentsQuery()
		{
            var queryCts = new CancellationTokenSource();
            // Interlocked.Exchange installs this run's source and cancels the previous one
            // atomically, so overlapping runs from quick typing stop the older run.
            Interlocked.Exchange(ref _cancellationTokenSource, queryCts)?.Cancel();
            var token = queryCts.Token;

            if (token.IsCancellationRequested)
            {
                return;
            }

            MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>> returnValue =
                new MvxObservableCollection<SectionViewModel<BillPayHistoryRowViewModel>>();

            foreach (var section in PayeePayments)
			{
                // A run that has been superseded stops at one of these checks without touching
                // QueryPayments.
                if (token.IsCancellationRequested) { return; }

                // If the section name starts with the query (case-insensitive), the whole section
                // is kept unchanged; otherwise each row is tested on its own.
                if (!String.IsNullOrEmpty(QueryString) &&
                    section.Name.ToLower().StartsWith(QueryString.ToLower(), StringComparison.CurrentCulture))
				{
                    returnValue.Add(section);
                    continue;
                }

                var filtered = section.Items.Where(HistorySatisfiesRegex).ToList();

				// Sections with no matching rows are dropped; the remaining ones are rebuilt with
				// only their matching rows under the same SectionName.
				if (filtered.Any())
				{
					returnValue.Add(new SectionViewModel<BillPayHistoryRowViewModel>(filtered,
						section.SectionName));
				}
			}

            if (token.IsCancellationRequested)
            {
                return;
            }

            // ReplaceWith refills the existing instance, which is the one
            // _queryPaymentsSubscription watches.
            this.QueryPayments.ReplaceWith(returnValue);
        }

        void QueriedPaymentsDidChange(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Empty text while any section is present, otherwise the localized "NoPayments"
            // message.
            NoTransactionsTitle = QueryPayments.Any() ? "" : StringServices.LocalizedString("NoPayments");
        }

        public async Task DoHistoryItemSelected(BillPayHistoryRowViewModel item)
        {
            await item.SelectedCommand.ExecuteAsync();
        }

#endregion

        #region Payee Info

        public const int PayeeInfoIndex = 0;

        /// <summary>
        /// Label texts are resolved once, when the view model is created, and reused on every
        /// rebuild of the rows.
        /// </summary>
        readonly string label_nickname = StringServices.LocalizedString("label_nickname");
        readonly string label_address = StringServices.LocalizedString("label_address");
        readonly string label_payeeAccountName = StringServices.LocalizedString("label_payeeAccountName");
        readonly string label_accountNumber = StringServices.LocalizedString("label_accountNumber");
        readonly string label_phone = StringServices.LocalizedString("label_phone");
        readonly string label_memberAccountNumber = StringServices.LocalizedString("label_memberAccountNumber");

        /// <summary>
        /// A detail row with a label, icon, value, enabled flag and selection action. It holds the
        /// payee only through a WeakReference, so a row does not keep the payee alive.
        /// </summary>
        public class PayeeInfoViewModel : NameValueRowViewModel
        {
            readonly WeakReference<BillPayee> _payee;

            public PayeeInfoViewModel(BillPayee payee,
                string name,
                Image image,
                string value = null,
                bool enabled = true,
                Action selected = null)
                    : base(selected, name, value, enabled, image)
            {
                _payee = new WeakReference<BillPayee>(payee);
            }
        }

        public AsyncUserCommand DeletePayeeUserCommand
        {
            get { return _deletePayeeUserCommand; }
            set { SetProperty(ref this._deletePayeeUserCommand, value); }
        }

        AsyncUserCommand _deletePayeeUserCommand = AsyncUserCommand.Default;

        public MvxObservableCollection<PayeeInfoViewModel> PayeeInfos
        {
            get { return _payeeInfos; }
            set { SetProperty(ref this._payeeInfos, value); }
        }

        MvxObservableCollection<PayeeInfoViewModel> _payeeInfos;

        /// <summary>
        /// Builds six rows in a fixed order. Each row opens its own edit screen with a
        /// BaseEditPayeeParameters wrapping this payee.
        /// </summary>
        MvxObservableCollection<PayeeInfoViewModel> BuildPayeeInfos(BillPayee payee)
        {
            var payeeModels = new MvxObservableCollection<PayeeInfoViewModel>();

            var nicknameRow = new PayeeInfoViewModel(payee,
                label_nickname,
                Image.PaymentMainNicknameSmall,
                payee.PayeeName,
                selected: () => _navigationService.Navigate<EditNameViewModel, BaseEditPayeeParameters>(new BaseEditPayeeParameters(payee)));

            var addressRow = new PayeeInfoViewModel(payee,
                label_address,
                Image.BankingAddr,
                payee.FormattedAddress,
                selected: () => _navigationService.Navigate<EditAddressViewModel, BaseEditPayeeParameters>(new BaseEditPayeeParameters(payee)));


            var payeeAccountNameRow = new PayeeInfoViewModel(payee,
                label_payeeAccountName,
                Image.PaymentMainNameSmall,
                payee.NameOnAccount,
                selected: () => _navigationService.Navigate<EditNameOnAccountViewModel, BaseEditPayeeParameters>(new BaseEditPayeeParameters(payee)));


            // The account number is shown through Mask(), not in its raw form.
            var accountNumberRow = new PayeeInfoViewModel(payee,
                label_accountNumber,
                Image.BankingAcctSmall,
                payee.AccountNumber.Mask(),
                selected: () => _navigationService.Navigate<EditAccountNumberViewModel, BaseEditPayeeParameters>(new BaseEditPayeeParameters(payee)));

            var phoneRow = new PayeeInfoViewModel(payee,
                label_phone,
                Image.BankingPhoneSmall,
                payee.Phone,
                selected: () => _navigationService.Navigate<EditPhoneNumberViewModel, BaseEditPayeeParameters>(new BaseEditPayeeParameters(payee)));

            var memberAccountNumberRow = new PayeeInfoViewModel(payee,
                label_memberAccountNumber,
                Image.PaymentMainMemberSmall,
                string.IsNullOrWhiteSpace(payee.NickName) ? Constants.FormStrings.Optional : payee.NickName,
                selected: () => _navigationService.Navigate<EditNicknameViewModel, BaseEditPayeeParameters>(new BaseEditPayeeParameters(payee)));

            payeeModels.Add(nicknameRow);
            payeeModels.Add(addressRow);
            payeeModels.Add(payeeAccountNameRow);
            payeeModels.Add(accountNumberRow);
            payeeModels.Add(phoneRow);
            payeeModels.Add(memberAccountNumberRow);

            // The disabled rows stay in the list; only their selection is blocked in
            // RowSelectedCommand.
            if (payee.Scope == PayeeScope.GLOBAL)
            {
                // For a read scope, we can't edit the name or the address or the phone number
                nicknameRow.Enabled = addressRow.Enabled = phoneRow.Enabled = false;
            }

            return payeeModels;
        }

        /// <summary>
        /// An async void handler for delete confirmations. A null message or one that fails
        /// IsConfirmed for _payeeId only re-enables the command. The command is disabled during the
        /// delete call and re-enabled if the call fails.
        /// </summary>
        async void DoDeletePayee(DeletePayeeConfirmationMessage message)
        {
            if (message == null || !message.IsConfirmed(_payeeId)) 
            {
                DeletePayeeUserCommand.Enabled = true;
                return;
            }

            DeletePayeeUserCommand.Enabled = false;

            var result = await Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_billPayService.DeletePayee, _payee.PayeeId, BaseAPIRequest.Empty)
                .ConfigureAwait(false);
            if (!result.IsSuccess)
            {
                DeletePayeeUserCommand.Enabled = true;
                return;
            }

            // Clearing the Guid here means later confirmations are checked against Guid.Empty
            // instead of the Guid sent with this dialog.
            _payeeId = Guid.Empty;

            // Released before the repository is notified, so any payee update message raised
            // afterwards no longer reaches OnNotifyBillPayeesUpdated on this screen.
            _messenger.Unsubscribe<NotifyBillPayeesUpdatedMessage>(_tokenBillPayeeUpdate);
            _billPayeeAccountsRepository.NotifyAccountDeleted(_payee.PayeeId);
            // The deleted toast is registered through RegisterOnResumeAction rather than shown
            // directly, and the screen is closed after that.
            RegisterOnResumeAction(() => _toastService.ShowToast(StringServices.LocalizedString("toast_payeeDeleted")));

            await _navigationService.Close(this);

            DeletePayeeUserCommand.Enabled = true;
        }

        /// <summary>
        /// Each attempt gets a new Guid. The dialog receives the payee name, that Guid and the full
        /// name of DeletePayeeConfirmationMessage, the message type this view model subscribes to
        /// for the answer.
        /// </summary>
        async Task DoDeletePayeeUserCommand()
        {
            _payeeId = Guid.NewGuid();
            var dialogParameter = new DeleteConfirmationDialogParameters(_payee.PayeeName, _payeeId, typeof(DeletePayeeConfirmationMessage).FullName);
            await _navigationService.Navigate<DeleteConfirmationDialogViewModel, DeleteConfirmationDialogParameters>(dialogParameter);
        }

        #endregion

        /// <summary>
        /// IndexOf finds the payee by BillPayee equality. When found, the new instance replaces
        /// _payee and the rows and title are rebuilt. When the payee is absent, the screen is
        /// closed without awaiting the Close task.
        /// </summary>
        void OnNotifyBillPayeesUpdated(NotifyBillPayeesUpdatedMessage message)
        {
            var index = message.Accounts.IndexOf(_payee);

            if (index > -1)
            {
                _payee = message.Accounts[index];
                PayeeInfos = BuildPayeeInfos(_payee);
                Title = string.IsNullOrWhiteSpace(_payee.NickName) ? _payee.PayeeName : _payee.NickName;
            }
            else
            {
                _navigationService.Close(this);
            }
        }

        /// <summary>
        /// Gives this screen its own confirmation message type, so only messages published as this
        /// type reach DoDeletePayee.
        /// </summary>
        [SuppressMessage("ReSharper", "ClassNeverInstantiated.Local")]
        public class DeletePayeeConfirmationMessage : DeleteConfirmationMessage
        {
            public DeletePayeeConfirmationMessage(object sender, bool confirmed, Guid identifier)
                    : base(sender, confirmed, identifier)
            {
            }
        }

        /// <summary>
        /// A messenger message carrying a BillPayee, exposed through the Payee property.
        /// </summary>
        class PayeeMessage : AldevoMessage<BillPayee>
        {
            public BillPayee Payee => MessageObject;

            public PayeeMessage(object sender, BillPayee payee)
                    : base(sender, payee)
            {
            }
        }

    }
}
