/*
 * Runs the sign-in screen: it chooses which login method to offer (biometrics, PIN, or username
 * and password) from stored settings, runs that sign-in against the login service, and moves on to
 * the next screen. Initialize builds the commands, makes sure a device id exists, masks the saved
 * username into the placeholder and fetches the link URLs; ViewAppeared then sets the login type
 * and may start biometric sign-in or location updates. Secure storage and the settings service are
 * shared state: the saved username, device id, bearer token and flags written here are read back
 * on later visits, and a reset wipes both stores and reopens a fresh login screen. Location
 * messages supply the login request's coordinates and an ATM location count shown on the Find ATMs
 * button.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.Login;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.ATMLocator;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Services.Location;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Models.API.Configuration.Links;
using System.Collections.Generic;
using SelvaVan.Core.Models.API.Settings.SettingsInfo;
using SelvaVan.Core.ViewModels.ATMLocator;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dialogs;
using Conditions;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics(
        "Login Screen",
        "Login")]
    public partial class LoginViewModel : LoadableViewModel
    {
        private readonly ISecureStorageService _secureStorageService;
        private readonly ILoginService _loginService;
        private readonly IPlatformInfoService _platformInfoService;
        private readonly IMvxMessenger _messengerService;
        private readonly IConfigurationRepository _configurationRepository;
        private readonly IATMLocatorService _atmLocatorService;
        private readonly ILocationService _locationService;
        private readonly ILocationPermissionService _locationPermissionService;
        private readonly IFingerprintService _fingerprintService;
        private readonly INetworkService _networkService;
        private readonly MvxSubscriptionToken _resetAppToken;
        private readonly MvxSubscriptionToken _locationServiceToken;
        /// <summary>
        /// Null until a location message with coordinates arrives; BuildLoginRequest then sends 0,0
        /// in its place.
        /// </summary>
        private MvxCoordinates _coordinates;
        private string _newMemberUrl;
        private string _newUserUrl;
        private string _termsUrl;
        private string _accessibilityUrl;
        private string _recoverCredentialsUrl;
        /// <summary>
        /// Loaded from secure storage in Initialize; it is the "SavedUsername" value that
        /// ExecuteLoginCommand writes after a successful password login.
        /// </summary>
        private string _savedUsername;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first location message is compared against a very
        /// old stamp.
        /// </summary>
        private DateTime _lastLocationSent;
        /// <summary>
        /// Per instance, so the 90-day alert shows at most once for each LoginViewModel, not once
        /// per app run.
        /// </summary>
        private bool _hasShownElapsedDaysAlert;
        /// <summary>
        /// 15 minutes in seconds (900); OnLocationUpdated multiplies it by _ticksPerSecond to
        /// compare with tick differences.
        /// </summary>
        private readonly long _maxSecondsBetweenLocationPosts = 15 * 60;
        private readonly long _ticksPerSecond = TimeSpan.TicksPerSecond;
        private readonly ISettingsRepository _settingsRepository;
        private string _username;
        private string _password;
        private string _usernamePlaceholder;
        /// <summary>
        /// Read only by ViewAppeared: when false, the biometric button is still set up but the
        /// prompt is not started on its own.
        /// </summary>
        public bool ShouldPromptBiometricsIfAvailable = true;
        /// <summary>
        /// ViewAppeared compares GetElapsedDays against this, and it is also passed as the argument
        /// to the alert's localized title and message.
        /// </summary>
        private const int DaysBeforeElapsedDaysAlert = 90;

        /// <summary>
        /// Set by ViewAppeared: AltDisplay only on the saved-username path, DefaultDisplay on the
        /// other paths.
        /// </summary>
        public enum LegalGroupDisplayTypes
        {
            AltDisplay,
            DefaultDisplay
        }


        /// <summary>
        /// ViewAppeared sets Fingerprint when biometrics are usable, Pin when mobile login terms
        /// were accepted, and Default otherwise.
        /// </summary>
        public enum LoginTypes
        {
            Fingerprint,
            Pin,
            Default
        }

        private LoginTypes _loginType;
        private LegalGroupDisplayTypes _legalGroupDisplayType;
        /// <summary>
        /// The Default instances stand in until Initialize or ViewAppeared assigns real commands,
        /// so setting Enabled or Hidden before then touches only those shared defaults.
        /// </summary>
        private AsyncUserCommand _loginUserCommand = AsyncUserCommand.Default;
        private UserCommand _pinLoginUserCommand = UserCommand.Default;
        private AsyncUserCommand _fingerprintLoginUserCommand = AsyncUserCommand.Default;
        private UserCommand _troubleLoggingInUserCommand = UserCommand.Default;
        private UserCommand _legalUserCommand = UserCommand.Default;
        private UserCommand _accessibilityUserCommand = UserCommand.Default;
        private UserCommand _enrollUserCommand = UserCommand.Default;
        private UserCommand _becomeAMemberUserCommand = UserCommand.Default;
        private UserCommand _findATMsUserCommand = UserCommand.Default;

        /// <summary>
        /// Only the Trouble logging in command is built here; the rest are built in Initialize and
        /// ViewAppeared, and the login type stays unset until ViewAppeared runs.
        /// </summary>
        public LoginViewModel(
            ISecureStorageService secureStorage,
            ILoginService loginService,
            IPlatformInfoService platformInfoService,
            IMvxMessenger messenger,
            IConfigurationRepository configurationRepo,
            IATMLocatorService atmLocatorService,
            ILocationService locationService,
            ILocationPermissionService locationPermissionService,
            IFingerprintService fingerprintService,
            ISettingsRepository settingsRepo,
            INetworkService networkService)
        {
            //Configure Services
            _secureStorageService = secureStorage;
            _loginService = loginService;
            _platformInfoService = platformInfoService;
            _messengerService = messenger;
            _configurationRepository = configurationRepo;
            _atmLocatorService = atmLocatorService;
            _locationService = locationService;
            _locationPermissionService = locationPermissionService;
            _fingerprintService = fingerprintService;
            _settingsRepository = settingsRepo;
            _networkService = networkService;
            //Configure Subscriptions
            _resetAppToken = _messengerService.Subscribe<ResetAppMessage>(OnResetAppMessage);
            // The returned tokens are kept so Dispose and ViewDisappeared can unsubscribe these
            // same handlers.
            _locationServiceToken = _messengerService.Subscribe<LocationMessage>(OnLocationUpdated);
            //Configure Other
            Title = StringServices.LocalizedString("LoginScreen_PageTitle_Login");

            //Configure Commands
            TroubleLoggingInUserCommand = new UserCommand(
                ExecuteTroubleLoggingInCommand,
                StringServices.LocalizedString("LoginScreen_ForgotPasswordPINLabel_TroubleLoggingIn"));
        }

        public string Username
        {
            get { return _username; }
            set
            {
                // SetProperty returns true only when the value changes, so the button state is
                // recomputed just on real edits.
                if (SetProperty(ref _username, value))
                    UpdateLoginButtonState();
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (SetProperty(ref _password, value))
                    UpdateLoginButtonState();
            }
        }

        public string UsernamePlaceholder
        {
            get { return _usernamePlaceholder; }
            set => SetProperty(ref _usernamePlaceholder, value);
        }

        /// <summary>
        /// Whitespace-only text counts as no saved username here.
        /// </summary>
        public bool HasSavedUsername
        {
            // UpdateLoginButtonState tests _savedUsername for null instead, so an empty stored
            // string there still counts as saved.
            get { return !String.IsNullOrWhiteSpace(_savedUsername); }
        }

        /// <summary>
        /// Raised by ExecuteLoginCommand when the login post fails; the view listens for it.
        /// </summary>
        public event Action OnFailedLogin;

        /// <summary>
        /// The location subscription is made only in the constructor, so once the view disappears
        /// this instance gets no more LocationMessage updates even if ViewAppeared starts the
        /// location service again.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            _locationService.Stop();
            _messengerService.Unsubscribe<LocationMessage>(_locationServiceToken);
        }

        /// <summary>
        /// Undoes both constructor subscriptions and stops location updates; the reset subscription
        /// is released only here.
        /// </summary>
        public override void Dispose()
        {
            _messengerService.Unsubscribe<ResetAppMessage>(_resetAppToken);
            _messengerService.Unsubscribe<LocationMessage>(_locationServiceToken);
            _locationService.Stop();
        }
        

        /// <summary>
        /// Enabled needs a non-blank password plus either a typed username or a saved one. Example:
        /// password "x", empty Username and a saved name gives true; a password of only spaces
        /// gives false.
        /// </summary>
        private void UpdateLoginButtonState()
        {
            if (!string.IsNullOrWhiteSpace(Password) &&
                (!string.IsNullOrWhiteSpace(Username) || _savedUsername != null))
            {
                LoginUserCommand.Enabled = true;
            }
            else
            {
                LoginUserCommand.Enabled = false;
            }
        }

        /// <summary>
        /// Makes the request ExecuteLoginCommand posts. A typed username wins over the saved one,
        /// and the same device id fills both ClientSystemId and UniqueID.
        /// </summary>
        private async Task<Request> BuildLoginRequest()
        {
            // GetDeviceId creates and stores a new id first if none is stored yet.
            var clientSystemId = await GetDeviceId();
            var request = new Request()
            {
                Username = (!string.IsNullOrEmpty(Username)) ? Username : _savedUsername,
                Password = Password,
                ClientSystemId = clientSystemId,
                UserClientSystemInfo = new Request.UserClientSystemInfoStruct
                {
                    UserAgent = _platformInfoService.UserAgent,
                    Platform = _platformInfoService.Platform,
                    UniqueID = clientSystemId,
                    Latitude = _coordinates?.Latitude ?? 0,
                    Longitude = _coordinates?.Longitude ?? 0, //default to 0,0
                },
                Source = _platformInfoService.Source,
            };

            return request;
        }

        /// <summary>
        /// Password sign-in: posts the login request; on success it keeps the session token and the
        /// username and opens the second step the server asks for (one-time code or security
        /// question). A failed login raises OnFailedLogin and leaves the typed password in place.
        /// </summary>
        private async Task ExecuteLoginCommand()
        {
            var request = await BuildLoginRequest();
            var result = await Load.Post(request)
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_loginService.LoginV3);

            // On failure the bearer token, saved username and settings are left as they were.
            if (!result.IsSuccess)
            {
                OnFailedLogin?.Invoke();
                return;
            }

            var loginInfo = result.Value.LoginInfo;
            // Both values are written in parallel before navigation; the saved username becomes
            // _savedUsername on the next Initialize, which masks the placeholder and lets a
            // password alone enable login.
            await Task.WhenAll(
                _secureStorageService.Put(AldevoStorageKeys.BearerToken, loginInfo.Token),
                _secureStorageService.Put("SavedUsername", request.Username));
            // The mode is stored so later screens can read it, and it is also what picks the next
            // screen below.
            _settingsService.AddOrUpdateValue(Constants.SecurityKeys.AuthenticationMode, loginInfo.AuthenticationMode, false);
            _analyticsService.SetUserID(loginInfo.PlatformToken);

            var loginOptions = LoginOptionParameters.Full(_fingerprintService);
            // Only the OTP mode goes to the code screen; every other mode value opens the
            // challenge question.
            if (loginInfo.AuthenticationMode == Constants.SecurityKeys.AuthModeOTP)
            {
                await _navigationService.Navigate<AuthenticationCodeViewModel, LoginOptionParameters>(loginOptions);
            }
            else
            {
                await _navigationService.Navigate<ChallengeQuestionViewModel, LoginOptionParameters>(loginOptions);
            }
        }

        /// <summary>
        /// Started from the biometric button or on its own by ViewAppeared. It reads the elevation
        /// token behind a biometric check, validates it with the server, and then goes to the
        /// dashboard or e-sign, falls back to PIN login, or resets the app, depending on the
        /// result.
        /// </summary>
        private async Task ExecuteFingerprintCommand()
        {
            _analyticsService.SendScreenName("Fingerprint Screen", "Login");

            //show loading indicator/block until canceled or until touched or until fallback password
            HideContent = true;

            // The status says whether the biometric check passed, the user chose the fallback, or
            // it failed; any other status does nothing but restore the content.
            var result = await _secureStorageService.GetElevationTokenWithFingerAsync();

            switch (result.Status)
            {
                case FingerprintResult.FingerprintStatus.Success:
                    Guid possibleGuid;
                    // A token that does not parse as a GUID is rejected before any network call,
                    // with an alert.
                    if (!Guid.TryParse(result.Value, out possibleGuid))
                    {
                        Alert(StringServices.LocalizedString("LoginScreen_FingerprintAlertTitle_InvalidToken"),
                            StringServices.LocalizedString("LoginScreen_FingerprintAlertMessage_InvalidToken"));
                        break;
                    }

                    var elevationToUse = new SelvaVan.Core.Models.API.ElevatePermissions.Request
                    {
                        ElevationToken = result.Value
                    };

                    // Set by hand because this post has no loadable-property option; each branch
                    // below sets it back to false.
                    IsLoading = true;

                    var elevationPost =
                        await Load.Post(elevationToUse)
                            .Call<SelvaVan.Core.Models.API.ValidateSecureId.Response>(_loginService.ValidateSecureID);

                    // Only a successful validation reaches the dashboard or e-sign; the whole
                    // block ends with return, so HideContent is not reset on this path.
                    if (elevationPost.IsSuccess)
                    {
                        //If we didn't get an error validating the elevation token

                        //track that the user logged in with fingerprint
                        var biometricType = _fingerprintService.SupportedBiometricType == BiometricType.Face
                            ? "Face ID"
                            : "Touch ID";
                        _analyticsService.SendEvent(
                            "Biometric Login",
                            "Login",
                            biometricType,
                            new Dictionary<string, string>()
                            {
                                {"biometric type", biometricType},
                            });

                        // The analytics user id comes from the validation response, as in the
                        // password path where it comes from the login response.
                        _analyticsService.SetUserID(elevationPost.Value.ValidateSecureIdInfo.PlatformToken);

                        // Resets two banner values for the signed-in session: the e-statements
                        // banner back to not dismissed, and a dismissed count of "3" for the
                        // e-bill banner.
                        await Task.WhenAll(
                            _secureStorageService.Put("EStatementsBannerDismissedKey", Convert.ToString(false)),
                            _secureStorageService.Put(
                            "Marketing.DismissedCount.EBillPresentmentBannerKey",
                            Convert.ToString(3))
                            );

                        // True is stored only when the key is missing, so the first biometric
                        // login records true and every later one records false.
                        if (_settingsService.Contains("FirstBiometricLogin", false))
                        {
                            _settingsService.AddOrUpdateValue("FirstBiometricLogin", false, false);
                        }
                        else
                        {
                            _settingsService.AddOrUpdateValue("FirstBiometricLogin", true, false);
                        }

                        //fetch settings info
                        await Load.Get().Call(_settingsRepository.FetchSettingsInfo, false);


                        // Biometric sign-in sets the session to Limited access before navigation.
                        Mvx.Resolve<ISessionRepository>().CurrentAccessLevel = AccessLevel.Limited;

                        var esign = elevationPost.Value.ValidateSecureIdInfo.ESign;
                        // E-sign opens unless esign is null or ESignRequired is false; otherwise
                        // the dashboard opens.
                        if ((esign == null || esign.ESignRequired == false) == false)
                        {
                            //has esign
                            var eSignParams = new ESignParameters(esign, false);
                            await _navigationService.Navigate<ESignViewModel, ESignParameters>(eSignParams);
                        }
                        else
                        {
                            await _navigationService.Navigate<DashboardViewModel>(); //navigate to dashboard
                        }

                        // Deactivate spinner
                        IsLoading = false;
                        return;
                    }
                    else
                    {
                        // A 500 status shows the PIN-data alert and then resets the app; a 401
                        // resets without an alert. Other failures only clear the spinner and stay
                        // on this screen.
                        if (elevationPost.Value?.HttpStatusCode == 500)
                        {
                            await AlertAsync(StringServices.LocalizedString("PINLoginScreen_AlertMessageTitle_PinDataNotFound"),
                                StringServices.LocalizedString("PINLoginScreen_AlertMessageBody_PinDataNotFound"));

                            // ResetAppToNotUserSignedInState is async void, so this line does not
                            // wait for the close and reopen to finish.
                            ResetAppToNotUserSignedInState();

                        }

                        IsLoading = false;

                        if (elevationPost.Value?.HttpStatusCode == 401)
                        {
                            ResetAppToNotUserSignedInState();
                        }
                    }

                    break;
                // The PIN screen opens only for a signed-in user; otherwise the fallback just
                // restores the login content.
                case FingerprintResult.FingerprintStatus.Fallback:
                    var attributes = new Dictionary<string, string>() { { "screen", "PIN Screen" } };
                    _analyticsService.SendEvent("Login", "Button Click", null, attributes);
                    if (_settingsService.GetValue(SettingsRepositoryKeys.UserSignedIn, false, false))
                    {
                        var pinLoginParams = new PINLoginParameters(false);
                        await _navigationService.Navigate<PINLoginViewModel, PINLoginParameters>(pinLoginParams);
                    }

                    break;

                // A failed biometric check turns biometrics off and removes the stored elevation
                // token, so ViewAppeared will not offer biometrics on later visits.
                case FingerprintResult.FingerprintStatus.Failed:
                    var attributes2 = new Dictionary<string, string>() { { "screen", "Biometric Failed Screen" } };
                    _analyticsService.SendEvent("Login", "Button Click", null, attributes2);
                    _settingsService.AddOrUpdateValue(Constants.SettingsKeys.FingerprintEnabled, false, false);
                    _secureStorageService.ClearFingerprintElevationToken();
                    // A signed-in user goes to PIN login with true, after the e-statements banner
                    // is marked dismissed; anyone else gets a full reset.
                    if (_settingsService.GetValue(SettingsRepositoryKeys.UserSignedIn, false, false))
                    {
                        await _secureStorageService.Put("EStatementsBannerDismissedKey", Convert.ToString(true));
                        var pinLoginParams = new PINLoginParameters(true);
                        await _navigationService.Navigate<PINLoginViewModel, PINLoginParameters>(pinLoginParams);
                    }
                    else
                    {
                        ResetAppToNotUserSignedInState();
                    }

                    break;
                default:
                    break;
            }
            // Reached by the Fallback, Failed and default cases and by the failure paths of
            // Success; the successful validation path returns earlier.
            HideContent = false;
        }

        /// <summary>
        /// Preferred login type.
        /// </summary>
        public LoginTypes LoginType
        {
            set { SetProperty(ref _loginType, value); }
            get
            {
                return _loginType;
            }
        }

        /// <summary>
        /// Set alongside LoginType in ViewAppeared; the view reads it to choose how the legal links
        /// are laid out.
        /// </summary>
        public LegalGroupDisplayTypes LegalGroupDisplayType
        {
            set { SetProperty(ref _legalGroupDisplayType, value); }
            get
            {
                return _legalGroupDisplayType;
            }
        }

        /// <summary>
        /// Opens PIN login with false, the same value the biometric fallback passes; only the
        /// biometric Failed case passes true.
        /// </summary>
        private async void ExecuteLoginPin()
        {
            var pinLoginParams = new PINLoginParameters(false);
            await _navigationService.Navigate<PINLoginViewModel, PINLoginParameters>(pinLoginParams);
        }

        /// <summary>
        /// This and the other link commands do nothing while their URL is blank, which is the case
        /// when Initialize could not fetch the links.
        /// </summary>
        private async void ExecuteBecomeAMemberCommand()
        {
            if (!string.IsNullOrWhiteSpace(_newMemberUrl))
            {

                var webViewParams = new WebViewParameters(_newMemberUrl, BecomeAMemberUserCommand.Title);
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(webViewParams);
            }
        }

        private async void ExecuteLegalCommand()
        {
            if (!string.IsNullOrWhiteSpace(_termsUrl))
            {
                var webViewParams = new WebViewParameters(_termsUrl, LegalUserCommand.Title);
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(webViewParams);
            }
        }

        private async void ExecuteAccessibilityCommand()
        {
            if (!string.IsNullOrWhiteSpace(_accessibilityUrl))
            {
                var webViewParams = new WebViewParameters(_accessibilityUrl, AccessibilityUserCommand.Title);
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(webViewParams);
            }
        }

        private async void ExecuteFindATMsCommand()
        {
            await NavigateTo<ATMLocatorViewModel>();
        }

        /// <summary>
        /// The command is built in the constructor, but its URL exists only after Initialize
        /// fetches the links.
        /// </summary>
        private async void ExecuteTroubleLoggingInCommand()
        {
            if (!string.IsNullOrWhiteSpace(_recoverCredentialsUrl))
            {
                var webViewParams = new WebViewParameters(_recoverCredentialsUrl, TroubleLoggingInUserCommand.Title);
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(webViewParams);
            }
        }

        private async void ExecuteEnrollUserCommand()
        {
            if (!string.IsNullOrWhiteSpace(_newUserUrl))
            {
                var webViewParams = new WebViewParameters(_newUserUrl, EnrollUserCommand.Title);
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(webViewParams);
            }
        }

        /// <summary>
        /// Resets storage and settings and reopens the login screen; the PIN and biometric buttons
        /// are hidden on this instance while it is being closed.
        /// </summary>
        private void OnResetAppMessage(ResetAppMessage msg)
        {
            ResetAppToNotUserSignedInState();

            PINLoginUserCommand.Hidden = true;
            FingerprintUserCommand.Hidden = true;
        }

        /// <summary>
        /// Stores the latest coordinates for the login request and asks the ATM locator for
        /// locations near them, so the Find ATMs button can show a count.
        /// </summary>
        private void OnLocationUpdated(LocationMessage locationMessage)
        {
            var location = locationMessage.Location;

            // A null location more than 15 minutes after the last stamp is dropped without
            // touching the stamp; every other message restamps it, even one that then stops at the
            // coordinates check. Example: with the default stamp, the first null location is
            // dropped.
            if (location == null &&
                DateTime.Now.Ticks - _lastLocationSent.Ticks > _maxSecondsBetweenLocationPosts * _ticksPerSecond)
                return;

            //set the value
            _lastLocationSent = DateTime.Now;

            // The ATM locator re-publishes its own coordinates, which are empty while location is denied.
            if (location?.Coordinates == null) return;

            _coordinates = locationMessage.Location.Coordinates;

            // Coordinates are formatted with the invariant culture, so a decimal point is sent
            // whatever the device locale.
            var request = new SelvaVan.Core.Models.API.ATMLocator.Request();
            request.Latitude = _coordinates.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            request.Longitude = _coordinates.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Fire-and-forget: no user alert, the task is not awaited, and HandlePostLoginLocation
            // runs when the post completes.
            Load.Post(request).WithOptions(Load.ProxyOptions.DisabledUserAlert)
                .Call(_atmLocatorService.Locations)
                .ContinueWith(HandlePostLoginLocation);
        }

        /// <summary>
        /// Writes a fresh GUID only when the stored value parses to Guid.Empty, which is also the
        /// default passed to Get; a stored value that is not a GUID is left as it is.
        /// </summary>
        private async Task EnsureDeviceId()
        {
            var deviceGuid = Guid.Empty;
            if (Guid.TryParse(_secureStorageService.Get("UniqueDeviceId", Guid.Empty.ToString()).Result, out deviceGuid) &&
                deviceGuid == Guid.Empty)
            {
                await _secureStorageService.Put("UniqueDeviceId", Guid.NewGuid().ToString());
            }
        }

        /// <summary>
        /// Returns the stored device id and calls EnsureDeviceId only when the first read is blank,
        /// then reads it again.
        /// </summary>
        private async Task<string> GetDeviceId()
        {
            // Reads the same "UniqueDeviceId" key that EnsureDeviceId writes.
            var deviceId = await _secureStorageService.Get(
                "UniqueDeviceId", null);
            if (string.IsNullOrWhiteSpace(deviceId))
            {
                await EnsureDeviceId();
                deviceId = await _secureStorageService.Get(
                    "UniqueDeviceId", null);
            }

            return deviceId;
        }

        /// <summary>
        /// Sets up this screen before it appears: builds the login, legal and accessibility
        /// commands, loads the saved username, and fetches the link URLs that enable the link
        /// buttons.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            // Created before Password is set below, so the UpdateLoginButtonState call from that
            // setter disables this real command and not the default instance.
            LoginUserCommand = new AsyncUserCommand(
                ExecuteLoginCommand,
                StringServices.LocalizedString("LoginScreen_LoginButtonLabel"),
                false,
                false);
            LegalUserCommand = new UserCommand(
                ExecuteLegalCommand,
                StringServices.LocalizedString("LoginScreen_LegalButtonLabel"));
            AccessibilityUserCommand = new UserCommand(
                ExecuteAccessibilityCommand,
                StringServices.LocalizedString("LoginScreen_AccessibilityButtonLabel"));

            // Run here so the id exists before any login; GetDeviceId also calls it again if the
            // id is gone.
            await EnsureDeviceId();

            // Read before Password is set, so the button check below already sees the saved
            // username.
            _savedUsername = _secureStorageService.Get("SavedUsername", null).Result;
            if (string.IsNullOrEmpty(_savedUsername))
            {
                UsernamePlaceholder = StringServices.LocalizedString("LoginScreen_UsernameFieldPlaceholder");
            }
            else
            {
                // Shows the first three characters followed by five stars, so "abcdef" becomes
                // "abc*****". A saved name shorter than three characters is shown whole.
                UsernamePlaceholder = string.Concat(_savedUsername.Substring(0, Math.Min(3, _savedUsername.Length)), "*****");
            }

            // Going from null to an empty string counts as a change, so this triggers
            // UpdateLoginButtonState and starts the login button disabled.
            Password = "";

            // The link commands stay disabled until the links arrive; if the fetch fails they stay
            // disabled and their URLs stay null.
            LegalUserCommand.Enabled = false;
            TroubleLoggingInUserCommand.Enabled = false;
            AccessibilityUserCommand.Enabled = false;
            EnrollUserCommand.Enabled = false;
            BecomeAMemberUserCommand.Enabled = false;

            // Alerts are off for this fetch, so a failure is silent apart from the buttons staying
            // disabled.
            var linksResult = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert)
                .Call(_configurationRepository.FetchLinks, false);

            if (linksResult.IsSuccess)
            {
                _newMemberUrl = linksResult.Value.NMA;
                _newUserUrl = linksResult.Value.NewUser;
                _recoverCredentialsUrl = linksResult.Value.RecoverCred;
                _accessibilityUrl = linksResult.Value.Accessibility;
                _termsUrl = linksResult.Value.Legal;

                EnrollUserCommand.Enabled = true;
                LegalUserCommand.Enabled = true;
                AccessibilityUserCommand.Enabled = true;
                TroubleLoggingInUserCommand.Enabled = true;
                BecomeAMemberUserCommand.Enabled = true;
            }
        }

        /// <summary>
        /// Picks the login type each time the view appears, checking in order: the 90-day alert,
        /// usable biometrics, accepted mobile login terms, a saved username, and a new user. Each
        /// of the first four ends with return.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // A first launch with no "LastLoginDate" gives 0 days, since that key's default is
            // today.
            var elapsedDays = GetElapsedDays();
            // After the alert this call returns without setting a login type; the next appearance
            // skips the alert and runs the checks below.
            if (!_hasShownElapsedDaysAlert && elapsedDays >= DaysBeforeElapsedDaysAlert)
            {
                var alertParams = new AlertDialogParameters(
                    StringServices.LocalizedString("LoginScreen_ElapsedDaysAlertTitle", DaysBeforeElapsedDaysAlert),
                    StringServices.LocalizedString("LoginScreen_ElapsedDaysAlertMessage", DaysBeforeElapsedDaysAlert),
                    Image.Warning);
                await _navigationService.Navigate<AlertDialogViewModel, AlertDialogParameters>(alertParams);
                _hasShownElapsedDaysAlert = true;
                return;
            }

            // With null as the default, a missing value converts to false, so the user counts as
            // not opted out.
            var biometricsOptedOut = Convert.ToBoolean(_secureStorageService.Get("BiometricsOptOut", null).Result);

            // All four conditions are needed: biometrics enabled in settings, terms accepted, not
            // opted out, and a supported biometric type.
            if (_settingsService.GetValue(Constants.SettingsKeys.FingerprintEnabled, false, false) &&
                _settingsService.GetValue(SettingsRepositoryKeys.HasAcceptedMobileLoginTerms, false, false) &&
                !biometricsOptedOut &&
                _fingerprintService.SupportedBiometricType != BiometricType.None)
            {
                // Stays empty for any supported type other than Face or Fingerprint.
                var fingerprintLabel = "";
                if (_fingerprintService.SupportedBiometricType == BiometricType.Face)
                {
                    fingerprintLabel = StringServices.LocalizedString("LoginScreen_LoginWithFaceIDButtonLabel");
                }
                else if (_fingerprintService.SupportedBiometricType == BiometricType.Fingerprint)
                {
                    fingerprintLabel = StringServices.LocalizedString("LoginScreen_LoginWithFingerprintButtonLabel");
                }

                FingerprintUserCommand = new AsyncUserCommand(ExecuteFingerprintCommand, fingerprintLabel);

                LoginType = LoginTypes.Fingerprint;
                TroubleLoggingInUserCommand.Hidden = true;
                LegalGroupDisplayType = LegalGroupDisplayTypes.DefaultDisplay;

                // The button is still set up while a sign-off timeout is in progress, but the
                // biometric prompt is not started.
                if (Mvx.Resolve<TimeoutListenerService>().IsSigningOff.Value) //timed out
                    return;

                if (!ShouldPromptBiometricsIfAvailable) return;

                // Awaited here, so ViewAppeared finishes only after the biometric flow ends.
                await ExecuteFingerprintCommand();
                return;
            }

            if (_settingsService.GetValue(SettingsRepositoryKeys.HasAcceptedMobileLoginTerms, false, false))
            {
                // The PIN button is hidden only when the stored text is exactly "False", the form
                // Convert.ToString(false) gives; a missing value reads as an empty string and
                // leaves it visible.
                var savedBit = await _secureStorageService.Get("EefaMobileEnabled", string.Empty);
                LoginType = LoginTypes.Pin;
                PINLoginUserCommand = new UserCommand(
                    ExecuteLoginPin,
                    StringServices.LocalizedString("LoginScreen_LoginWithPINButtonLabel"));
                PINLoginUserCommand.Hidden = (savedBit == "False");
                TroubleLoggingInUserCommand.Hidden = true;
                LegalGroupDisplayType = LegalGroupDisplayTypes.DefaultDisplay;
                return;
            }

            // A returning user with a saved username but no accepted terms gets password login
            // with Find ATMs and the alternate legal layout.
            if (!string.IsNullOrWhiteSpace(_savedUsername))
            {
                FindATMsUserCommand = new UserCommand(
                    ExecuteFindATMsCommand,
                    StringServices.LocalizedString("LoginScreen_FindATMsButtonLabel"));
                TroubleLoggingInUserCommand.Hidden = false;
                LoginType = LoginTypes.Default;
                LegalGroupDisplayType = LegalGroupDisplayTypes.AltDisplay;

                // Location starts only when permission is already granted; its updates feed
                // OnLocationUpdated.
                if (_locationPermissionService.LocationPermission == MvxLocationPermission.Granted)
                {
                    _locationService.Start();
                }

                return;
            }

            // The new-member path: Enroll and Become a member are created here, which replaces the
            // command instances Initialize enabled or disabled.
            _analyticsService.SendScreenName("New Member Login Screen", "Onboarding");
            FindATMsUserCommand.Hidden = true;
            TroubleLoggingInUserCommand.Hidden = false;
            EnrollUserCommand = new UserCommand(
                ExecuteEnrollUserCommand,
                StringServices.LocalizedString("LoginScreen_EnrollButtonLabel"));
            BecomeAMemberUserCommand = new UserCommand(
                ExecuteBecomeAMemberCommand,
                StringServices.LocalizedString("LoginScreen_BecomeAMemberButtonLabel"));
            LoginType = LoginTypes.Default;
            LegalGroupDisplayType = LegalGroupDisplayTypes.DefaultDisplay;
        }

        /// <summary>
        /// Whole days since "LastLoginDate", floored at 0. Example: a last login 100 days ago gives
        /// 100, which is at least 90 and triggers the alert; a future date gives 0.
        /// </summary>
        private int GetElapsedDays()
        {
            var elapsed = DateTime.Today - _settingsService.GetValue("LastLoginDate", DateTime.Today, false);
            var days = elapsed.Days;
            if (days > 0)
            {
                return days;
            }

            return 0;
        }

        /// <summary>
        /// Wipes secure storage and all settings, clears the fields, then closes this screen and
        /// opens a new LoginViewModel. Callers do not wait for it because it is async void.
        /// </summary>
        internal async void ResetAppToNotUserSignedInState()
        {
            // This also removes the device id, saved username and bearer token, so the next
            // Initialize creates a new device id and shows the unmasked placeholder.
            _secureStorageService.ClearAll();

            //reset screen to login
            Username = "";
            Password = "";

            _settingsService.ClearAllValues(false);
            UsernamePlaceholder = StringServices.LocalizedString("LoginScreen_UsernamePlaceholder");

            // The close happens before the navigation, so the new login screen replaces this one.
            await _navigationService.Close(this);
            await _navigationService.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Bound by the view; every command property raises a change through SetProperty when a new
        /// command instance is assigned.
        /// </summary>
        public AsyncUserCommand LoginUserCommand
        {
            get { return _loginUserCommand; }
            set
            {
                SetProperty(ref _loginUserCommand, value);
            }
        }


        public UserCommand PINLoginUserCommand
        {
            get { return _pinLoginUserCommand; }
            set
            {
                SetProperty(ref _pinLoginUserCommand, value);
            }
        }


        public AsyncUserCommand FingerprintUserCommand
        {
            get { return _fingerprintLoginUserCommand; }
            set
            {
                SetProperty(ref _fingerprintLoginUserCommand, value);
            }
        }


        public UserCommand TroubleLoggingInUserCommand
        {
            get { return _troubleLoggingInUserCommand; }
            set
            {
                SetProperty(ref _troubleLoggingInUserCommand, value);
            }
        }


        public UserCommand LegalUserCommand
        {
            get { return _legalUserCommand; }
            set
            {
                SetProperty(ref _legalUserCommand, value);
            }
        }


        public UserCommand AccessibilityUserCommand
        {
            get { return _accessibilityUserCommand; }
            set
            {
                SetProperty(ref _accessibilityUserCommand, value);
            }
        }


        public UserCommand EnrollUserCommand
        {
            get { return _enrollUserCommand; }
            set
            {
                SetProperty(ref _enrollUserCommand, value);
            }
        }


        public UserCommand BecomeAMemberUserCommand
        {
            get { return _becomeAMemberUserCommand; }
            set
            {
                SetProperty(ref _becomeAMemberUserCommand, value);
            }
        }


        public UserCommand FindATMsUserCommand {
            get { return _findATMsUserCommand; }
            set {
                SetProperty(ref _findATMsUserCommand, value);
            }
        }

        /// <summary>
        /// Called by the ContinueWith in OnLocationUpdated once the ATM post completes; on success
        /// the Find ATMs title shows the returned location count, and on failure the title stays as
        /// it was.
        /// </summary>
        private void HandlePostLoginLocation(Task<Result<SelvaVan.Core.Models.API.ATMLocator.Response>> obj)
        {
            if (obj.Result.IsSuccess)
            {
                FindATMsUserCommand.Title = StringServices.LocalizedString("LoginScreen_FindATMsButtonLabel_Count",
                    obj.Result.Value.LocationCount);
            }
        }
    }
}
