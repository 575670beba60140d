/*
 * Backs a pre-login screen that shows the user's open account balances and, when location
 * permission is granted, a list of nearby ATMs. Initialize and Resume start the location service
 * and load balances, and location messages from the messenger trigger throttled ATM lookups whose
 * results fill ATMs. Both balance loaders share one cancellation source, so only the newest load
 * applies its result. Tapping login or an account, or a failed balance load, unsubscribes from
 * location messages, stops the location service and navigates to LoginViewModel. Resume subscribes
 * again if that happened.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.ATMLocator;
using SelvaVan.Core.Services.Location;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.ATMLocator;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics("Balance Preview", "Login")]
    public class BalancePreviewViewModel : LoadableViewModel, IMultipleChoiceViewModel<AccountViewModel>
    {
        readonly Services.API.Account.IAccountService _accountService;
        readonly Services.IDeepLinkRegistry<Services.AccountLink> _deepLinkRegistry;
        readonly ILocationPermissionService _locationPermissions;
        readonly ILocationService _locationService;
        readonly IATMLocatorService _atmLocatorService;
        readonly IMvxMessenger _messenger;
        readonly IMvxLocationWatcher _locationWatcher;
        /// <summary>
        /// Set to null by OnLoginUserCommand. Resume uses the null check to decide whether to
        /// subscribe again.
        /// </summary>
        MvxSubscriptionToken _locationSubscriptionToken;
        readonly ISettings _settings;
        readonly Services.ISecureStorageService _secureStorage;

        /// <summary>
        /// 30 seconds in ticks (100 ns each), which is 300,000,000. A location message arriving
        /// within this interval of the last ATM request is dropped.
        /// </summary>
        readonly long _minTicksBetweenRequests = TimeSpan.FromSeconds(30).Ticks;
        readonly long _minDistanceBetweenRequests = 200;

        /// <summary>
        /// Assigned only after an ATM response returns, while _lastRequestDate is assigned before
        /// the request is sent. While this is null the throttle check is skipped entirely.
        /// </summary>
        MvxGeoLocation _lastRequestLocation;
        DateTime _lastRequestDate;

        /// <summary>
        /// Shared by LoadClosedAndPledgedAccounts and RefreshAccounts. Each call cancels the
        /// previous source, so a load that was superseded discards its result.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;

        public BalancePreviewViewModel(
            Services.API.Account.IAccountService accountService,
            Services.IDeepLinkRegistry<Services.AccountLink> deepLinkRegistry,
            ILocationPermissionService locationPermissions,
            ILocationService locationService,
            IATMLocatorService atmLocatorService,
            IMvxMessenger messenger,
            IMvxLocationWatcher locationWatcher,
            ISettings settings,
            Services.ISecureStorageService secureStorage)
        {
            _accountService = accountService;
            _deepLinkRegistry = deepLinkRegistry;
            _locationPermissions = locationPermissions;
            _locationService = locationService;
            _atmLocatorService = atmLocatorService;
            _messenger = messenger;
            _locationWatcher = locationWatcher;
            // Subscribing in the constructor means location messages reach
            // OnLocationMessageArrived from construction onward. The token is kept so the
            // subscription can be removed before navigating to login.
            _locationSubscriptionToken = messenger.SubscribeOnMainThread<Services.Location.LocationMessage>(OnLocationMessageArrived);
            _settings = settings;
            _secureStorage = secureStorage;

            Title = BalancePreviewTitle;
        }

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxAsyncCommand<AccountViewModel>(OnCellSelectedCommand);
        public ICommand RefreshCommand => new MvxAsyncCommand(OnRefreshCommand);
        public ICommand ATMPageSelected => new MvxCommand(OnATMPageSelected);

        #region .NET Accessible Properties

        /// <summary>
        /// Localized title for the NavigationBar.
        /// </summary>
        public string BalancePreviewTitle => Strings.Pages_BalancePreview_Title.LocalizedString();

        ObservableCollection<AccountViewModel> _options;

        /// <summary>
        /// The list of accounts to display.
        /// </summary>
        public ObservableCollection<AccountViewModel> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        bool _isRefreshing;

        /// <summary>
        /// Whether or not the ListView is being refreshed by the pull-to-refresh gesture.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        bool _atmsLoading;

        /// <summary>
        /// Whether or not the ATM map is being refreshed by a manual call to request new location info.
        /// </summary>
        public bool ATMsLoading
        {
            get => _atmsLoading;
            set => SetProperty(ref _atmsLoading, value);
        }

        UserCommand _viewATMsUserCommand;

        /// <summary>
        /// UserCommand for viewing the nearby ATMs on the ATMDetailView.
        /// </summary>
        public UserCommand ViewATMsUserCommand
        {
            get => _viewATMsUserCommand;
            set => SetProperty(ref _viewATMsUserCommand, value);
        }

        /// <summary>
        /// Starts as an empty collection so bindings have a non-null list before the first ATM
        /// response.
        /// </summary>
        ObservableCollection<ATMDetailViewModel> _atms = new ObservableCollection<ATMDetailViewModel>();

        public ObservableCollection<ATMDetailViewModel> ATMs
        {
            get => _atms;
            set => SetProperty(ref _atms, value);
        }

        public string NearbyATMsTitle => Strings.BalancePreview_NearbyATMs.LocalizedString();

        AsyncUserCommand _loginUserCommand;
        /// <summary>
        /// AsyncUserCommand for going to the LoginViewModel.
        /// </summary>
        public AsyncUserCommand LoginUserCommand
        {
            get => _loginUserCommand;
            set => SetProperty(ref _loginUserCommand, value);
        }

        #endregion //.NET Accessible Properties

        public override async Task Initialize()
        {
            await base.Initialize();

            // The ATM button is created only with granted permission; otherwise
            // UserCommand.Default is used. ATMsLoading stays true until an ATM response arrives in
            // ATMLocationMessageArrived.
            LoginUserCommand = new AsyncUserCommand(OnLoginUserCommand, Strings.Pages_BalancePreview_LoginButtonText.LocalizedString());

            if (_locationPermissions.LocationPermission == MvxLocationPermission.Granted)
            {
                ViewATMsUserCommand = new UserCommand(OnViewATMsUserCommand, Strings.Pages_BalancePreview_ViewATMsButtonText.LocalizedString());
                ATMsLoading = true;
                _locationService.Start();
            }
            else
            {
                ViewATMsUserCommand = UserCommand.Default;
            }

            // Awaited here, whereas Resume starts the same load without waiting for it.
            await LoadClosedAndPledgedAccounts();
        }

        public override void Resume()
        {
            if (_locationSubscriptionToken == null)
                _locationSubscriptionToken = _messenger.SubscribeOnMainThread<Services.Location.LocationMessage>(OnLocationMessageArrived);
            // Both lists are emptied so stale rows are not shown while the reload runs.
            Options?.Clear();
            ATMs?.Clear();

            if (_locationPermissions.LocationPermission == MvxLocationPermission.Granted)
            {
                ATMsLoading = true;

                _locationService.Start();

                _lastRequestDate = default(DateTime);
                // With the last location null, the next location message bypasses both throttle
                // checks and always triggers an ATM request.
                _lastRequestLocation = null;

                // Republishing a cached fix through the messenger starts an ATM lookup immediately
                // instead of waiting for the location service to report.
                var cachedLocation = _locationWatcher.CurrentLocation ?? _locationWatcher.LastSeenLocation;

                if (cachedLocation != null)
                {
                    _lastRequestDate = DateTime.Now;

                    var locationMessage = new Services.Location.LocationMessage(this, cachedLocation);

                    _messenger.Publish(locationMessage);
                }
            }

            base.Resume();

            // Runs without awaiting, so Resume returns before the balances arrive.
            LoadClosedAndPledgedAccounts().RunConcurrent();
        }

        public override void Pause()
        {
            base.Pause();

            _locationService.Stop();
        }

        async Task LoadClosedAndPledgedAccounts()
        {
            // Cancels any earlier load so a slower, older response cannot overwrite newer rows.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            var cancellationToken = _cancellationTokenSource.Token;

            var result = await Load.Get()
                                   .WithOptions(new Load.ProxyOptions(userAlertEnabled: false, loadable: this))
                                   .WithCancellationEnabled(cancellationToken)
                                   .Call(_accountService.GetBalancePreview);

            // Checked after the await because another load may have replaced the source while this
            // one waited.
            if (cancellationToken.IsCancellationRequested)
                return;

            // On success the rows are rebuilt and today's date is stored under "BalancePreview".
            // RefreshAccounts does not store this date, and it also does not pass the view model
            // as loadable.
            if (result.IsSuccess)
            {
                LoadAccounts(result.Value.Accounts);
                _settings.AddOrUpdateValue("BalancePreview", DateTime.Today, false);
            }
            else if (result.Value?.HttpStatusCode != 0)
            {
                await AlertAsync(Strings.Pages_BalancePreview_LoadAccountsErrorTitle.LocalizedString(),
                                 Strings.Pages_BalancePreview_LoadAccountsErrorMessage.LocalizedString());

                // Clears stored data and returns to login after the user sees the alert.
                await DestroySessionFile();
            }
        }

        /// <summary>
        /// Closed shares and loans are filtered out, but credit cards and mortgages are added
        /// without a closed check. A null list contributes no rows.
        /// </summary>
        void LoadAccounts(Models.API.Account.AccountsResponse accountResponse)
        {
            var rows = new List<AccountViewModel>();

            //Load Shares
            rows.AddRange(accountResponse.ShareList
                                         ?.Where(x => x.IsClosed == false)
                                         .Select(AccountVisitors.GetAccountListRow) ?? Enumerable.Empty<AccountViewModel>());

            //Load Loans
            rows.AddRange(accountResponse.LoanList
                                         ?.Where(x => x.IsClosed == false)
                                         .Select(AccountVisitors.GetAccountListRow) ?? Enumerable.Empty<AccountViewModel>());

            //Load Credit Cards
            rows.AddRange(accountResponse.CreditCardList
                                         ?.Select(AccountVisitors.GetAccountListRow) ?? Enumerable.Empty<AccountViewModel>());

            //Load Mortgages
            rows.AddRange(accountResponse.MortgageList
                                         ?.Select(AccountVisitors.GetAccountListRow) ?? Enumerable.Empty<AccountViewModel>());

            // OrderBy is stable, so rows with equal SortOrder keep the order shares, loans, cards,
            // mortgages. Example: a share with SortOrder 2 and a loan with 1 gives the loan first.
            var orderedRows = rows.OrderBy(x => x.SortOrder);

            Options = new ObservableCollection<AccountViewModel>(orderedRows);
        }

        void OnATMPageSelected() => _analyticsService.SendEvent("Button Clicked", "Map_Locations", null);

        Task OnRefreshCommand() => LoadBalancePreview();

        /// <summary>
        /// IsRefreshing drives the pull-to-refresh spinner and is reset once RefreshAccounts
        /// completes.
        /// </summary>
        async Task LoadBalancePreview()
        {
            IsRefreshing = true;

            await RefreshAccounts();

            IsRefreshing = false;
        }

        async Task RefreshAccounts()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            var cancellationToken = _cancellationTokenSource.Token;

            var result = await Load.Get()
                                   .WithOptions(Load.ProxyOptions.DisabledUserAlert)
                                   .WithCancellationEnabled(cancellationToken)
                                   .Call(_accountService.GetBalancePreview);

            if (cancellationToken.IsCancellationRequested)
                return;

            if (result.IsSuccess)
            {
                LoadAccounts(result.Value.Accounts);
            }
            else if (result.Value?.HttpStatusCode != 0)
            {
                await AlertAsync(Strings.Pages_BalancePreview_LoadAccountsErrorTitle.LocalizedString(),
                                 Strings.Pages_BalancePreview_LoadAccountsErrorMessage.LocalizedString());

                await DestroySessionFile();
            }
        }

        async Task OnCellSelectedCommand(AccountViewModel account)
        {
            // Stores the chosen account's Id in the registry before login starts, then follows the
            // normal login path.
            _deepLinkRegistry.RegisterLink(new Services.AccountLink(account.AccountInfo.Id));

            await OnLoginUserCommand();
        }

        async Task OnLoginUserCommand()
        {
            // Removing and nulling the token stops ATM lookups while login is shown and lets
            // Resume subscribe again later.
            if (_locationSubscriptionToken != null)
            {
                _messenger.Unsubscribe<Services.Location.LocationMessage>(_locationSubscriptionToken);
                _locationSubscriptionToken.Dispose();
                _locationSubscriptionToken = null;
            }

            _locationService.Stop();

            await _navigationService.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Clears secure storage and every value in _settingsService, then takes the same path to
        /// login.
        /// </summary>
        async Task DestroySessionFile()
        {
            //Wait for this to be done before proceeding to LoginView.
            _secureStorage.ClearAll();

            _settingsService.ClearAllValues();

            await OnLoginUserCommand();
        }

        public override void Dispose()
        {
            base.Dispose();

            _locationService.Stop();
            _locationSubscriptionToken?.Dispose();
        }

        /// <summary>
        /// Stops location updates before leaving for the full ATM locator screen.
        /// </summary>
        async void OnViewATMsUserCommand()
        {
            _locationService.Stop();

            await NavigateTo<ATMLocatorViewModel>();
        }

        void OnLocationMessageArrived(Services.Location.LocationMessage locationMessage)
        {
            // Messages without coordinates are ignored. The lookup runs without being awaited, so
            // the handler returns at once.
            if (locationMessage.Location?.Coordinates != null)
                ATMLocationMessageArrived(locationMessage).RunConcurrent();
        }

        async Task ATMLocationMessageArrived(Services.Location.LocationMessage locationMessage)
        {
            // Latitude and longitude are compared within 0.0000001 degrees. Example: last request
            // at 12:00:00; a message at 12:00:20 with new coordinates is skipped (20 s ≤ 30 s),
            // one at 12:00:40 is sent, and one at the same coordinates is skipped at any time.
            const double distanceTolerance = 0.0000001;

            // A message is skipped when it matches the last request's coordinates within
            // distanceTolerance on both axes, or arrives within the minimum interval of the last
            // request.
            if (_lastRequestLocation != null
                    && (Math.Abs(locationMessage.Location.Coordinates.Latitude - _lastRequestLocation.Coordinates.Latitude) < distanceTolerance
                        && Math.Abs(locationMessage.Location.Coordinates.Longitude - _lastRequestLocation.Coordinates.Longitude) < distanceTolerance
                        || DateTime.Now.Ticks - _lastRequestDate.Ticks <= _minTicksBetweenRequests))
                return;

            // Stamped before the await, so messages arriving while this request is in flight are
            // measured against its start time.
            _lastRequestDate = DateTime.Now;

            // Invariant culture keeps the decimal separator a period whatever the device locale
            // is.
            var request = new Request
            {
                Latitude = locationMessage.Location.Coordinates.Latitude.ToString(CultureInfo.InvariantCulture),
                Longitude = locationMessage.Location.Coordinates.Longitude.ToString(CultureInfo.InvariantCulture),
                ServiceType = null
            };

            var result = await Load.Post(request)
                                    .WithOptions(Load.ProxyOptions.DisabledUserAlert)
                                    .WithCancellationEnabled(default(CancellationToken))
                                    .Call(_atmLocatorService.Locations);

            _lastRequestLocation = locationMessage.Location;

            // Cleared whether or not the request succeeded, so a failed lookup still ends the
            // loading state.
            ATMsLoading = false;

            if (result.IsSuccess)
            {
                // The Select is lazy and is evaluated when the new collection is built inside the
                // main-thread callback.
                var atmDetail = result.Value
                                       .Locations
                                       .Select(x => new ATMDetailViewModel(x));

                // Marshalled to the main thread because this method is reached through
                // RunConcurrent and these properties are bound to the UI; showing the button and
                // replacing the list happen together.
                InvokeOnMainThread(() =>
                {
                    ViewATMsUserCommand.Hidden = false;
                    ATMs = new ObservableCollection<ATMDetailViewModel>(atmDetail);
                });
            }
        }
    }
}
