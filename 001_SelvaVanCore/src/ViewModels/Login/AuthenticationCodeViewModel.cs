/*
 * Drives the one-time-passcode step of sign-in and of a few protected actions. It requests a code
 * as soon as it initializes, lets the user resend the code or ask for it by email, checks a
 * six-digit code with the login service, and then routes the user according to the completion
 * action. The two Prepare overloads supply that action and the login options. The options are
 * needed later by CreateUserSession, and the e-sign info stored on a successful check decides
 * whether signing in detours through e-sign. Every request first checks the network, and lockout
 * message codes set the session to Locked and switch to the lockout presentation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.AuthenticationCode.SendOtp;
using SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Dialogs;
using Conditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using static SelvaVan.Core.Constants.MfaStrings;
using ESignInfo = SelvaVan.Core.Models.API.ValidateSecureId.ESignInfo;

namespace SelvaVan.Core.ViewModels.Login
{
    public class AuthenticationCodeViewModel : LoadableViewModel, IMvxViewModel<LoginOptionParameters>, IMvxViewModel<AuthenticationCodeParameters>
    {
        public static bool PresentAsModel = false;
        /// <summary>
        /// Resolved once, when the class is first used, so it keeps the text of the language active
        /// at that moment.
        /// </summary>
        public static readonly string Title = StringServices.LocalizedString("AuthCode_Title");

        private readonly INetworkService _networkService;
        private readonly ILoginService _loginService;
        private LoginOptionParameters _loginOptionParameters;
        private ISessionRepository _sessionRepository;
        protected readonly IAlertService _alertService;
        protected readonly ISecureStorageService _secureStorage;
        /// <summary>
        /// Set from the verify response on a valid code and read by CreateUserSession to decide
        /// whether e-sign must come first.
        /// </summary>
        protected ESignInfo _eSignInfo;
        private readonly ITimeoutService _timeoutService;

        /// <summary>
        /// Becomes true once the server reports the code went out by SMS; from then on, resend
        /// calls the email endpoint instead of the SMS one.
        /// </summary>
        private bool _isMobile = false;
        private string _authCode;
        private string _header;
        private string _message;
        private string _errorMessage;
        private bool _emailButtonVisibility;
        private string _dataToDisplayOnDialog;
        /// <summary>
        /// Chosen in Prepare(AuthenticationCodeParameters); ExecuteCompletionAction branches on it
        /// after a valid code.
        /// </summary>
        private CompletionAction _completionAction;

        private readonly AsyncUserCommand _resendCodeUserCommand;
        private readonly AsyncUserCommand _emailCodeUserCommand;
        private readonly MvxAsyncCommand<string> _validateCodeCommand;
        private MvxAsyncCommand _cancelCommand;

        /// <summary>
        /// Builds the three commands and sets the default header and message; the first code
        /// request happens later, in Initialize.
        /// </summary>
        public AuthenticationCodeViewModel(INetworkService networkService,
            ILoginService loginService,
            ISessionRepository sessionRepo,
            IAlertService alertService,
            ISecureStorageService secureStorage,
            ITimeoutService timeoutService)
        {
            _networkService = networkService;
            _loginService = loginService;
            _sessionRepository = sessionRepo;
            _alertService = alertService;
            _secureStorage = secureStorage;
            _timeoutService = timeoutService;
            _resendCodeUserCommand = new AsyncUserCommand(CommandActionResend,
                StringServices.LocalizedString("Common_ButtonResendCode"),
                true, false);

            _emailCodeUserCommand = new AsyncUserCommand(CommandActionEmail,
                StringServices.LocalizedString("AuthCode_SendViaEmail"),
                true, false);

            _validateCodeCommand = new MvxAsyncCommand<string>(ExecuteValidateCode);
            CancelCommand = new MvxAsyncCommand(CommandActionCancel);
            Header = MfaAuthenticationCodeHeader;
            Message = MfaAuthenticationCodeMessage;
        }

        /// <summary>
        /// Clears the signing-off flag on the timeout listener, then sends the first code at once,
        /// so each initialization triggers a code request.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            Mvx.Resolve<TimeoutListenerService>().IsSigningOff = false;
            await CommandActionResend();
        }

        /// <summary>
        /// Turns the HTML non-breaking-space entity into a plain space, so "Code&amp;nbsp;sent"
        /// becomes "Code sent"; a null input stays null.
        /// </summary>
        private string RemoveNoBreakSpace(string gw)
        {
            return gw?.Replace("&nbsp;", " ");
        }

        public string AuthCode
        {
            get { return _authCode; }
            // The old value is captured before SetProperty so the change handler runs only on a
            // real edit, not when the same text is assigned again.
            set
            {
                var oldValue = _authCode;
                this.SetProperty(ref _authCode, value);

                if (oldValue != value)
                {
                    OnAuthCodeInputChanged(oldValue);
                }
            }
        }

        public string Header
        {
            get{ return _header; }
            set{ this.SetProperty(ref _header, value); }
        }

        public string Message
        {
            get{ return _message; }
            // Server text is cleaned here, so every assignment to Message, including the response
            // messages, is shown without the entity.
            set{ this.SetProperty(ref _message, RemoveNoBreakSpace(value)); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { this.SetProperty(ref _errorMessage, value); }
        }

        public bool EmailButtonVisibility
        {
            get { return _emailButtonVisibility; }
            set { this.SetProperty(ref _emailButtonVisibility, value); }
        }

        public CompletionAction CompleteAction
        {
            get { return _completionAction; }
            set { this.SetProperty(ref _completionAction, value); }
        }

        public string DataToDisplayOnDialog
        {
            get { return _dataToDisplayOnDialog; }
            set { this.SetProperty(ref _dataToDisplayOnDialog, value); }
        }

        /// <summary>
        /// Any edit to the code clears the previous error, so a stale "invalid code" text does not
        /// stay on screen while the user retypes.
        /// </summary>
        protected void OnAuthCodeInputChanged(string oldValue)
        {
            ErrorMessage = null;
        }

        public event Action OnFailedAuthCode;

        /// <summary>
        /// Bound to ValidateCodeCommand. A success needs a non-null response, IsSuccess and
        /// IsValidOtp. On failure the first server message becomes either the lockout text or the
        /// inline error.
        /// </summary>
        async Task ExecuteValidateCode(string optionalSecureIdCode = "")
        {
            if (_networkService.IsNetworkAvailable is false)
            {
                await NavigateTo<NetworkUnavailableDialogViewModel>();
                return;
            }

            try
            {
                IsLoading = true;

                // Only exactly six characters are sent: "12345" or null returns here with no
                // request and no error, and finally still clears IsLoading.
                if (optionalSecureIdCode == null || optionalSecureIdCode.Length != 6)
                    return;

                var response = await Load.Post(new Models.API.AuthenticationCode.VerifyOtp.Request() { Code = optionalSecureIdCode })
                    .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call<VerifyOtpResponse>(_loginService.VerifyOtp);

                if (response != null
                    && response.IsSuccess
                    && response.Value.Info.IsValidOtp)
                {
                    // Stored before the completion action runs, because CreateUserSession reads it
                    // from the field.
                    _eSignInfo = response.Value.SecondAuthInfo.ESign;

                    #region Success Path
                    // The session becomes Active before any navigation; the dialog paths in
                    // ExecuteCompletionAction then raise it to RefreshTokenRetrieved.
                    this._sessionRepository.CurrentAccessLevel = AccessLevel.Active;
                    await ExecuteCompletionAction();
                    #endregion
                }
                else
                {
                    // May be null when the response or its messages are missing; the fallback
                    // below covers that case.
                    var message = response?.Value?.Messages?.FirstOrDefault();

                    // Lockout is checked before the generic error, so a locked account leaves this
                    // screen instead of showing an inline message.
                    if (response?.Value != null && response.Value.ContainsOneOrMoreMessageCodes(MessageCodes.AccountLockoutCodes))
                    {
                        this._sessionRepository.CurrentAccessLevel = AccessLevel.Locked;
                        LockedOutAuthCodeViewModel.lockoutMessage = message?.Message;
                        ChangePresentation(new LockedOutAuthCodePresentationHint());
                    }
                    else
                    {
                        ErrorMessage = message?.Message ?? Load.DefaultInvalidRequestMessage;
                    }
                }
            }
            catch(Exception e)
            {
                // Any exception from the request or from reading the response ends up as the
                // generic invalid-request text.
                ErrorMessage = Load.DefaultInvalidRequestMessage;
            }
            finally
            {
                this.IsLoading = false;
            }
        }

        #region Commands
        /// <summary>
        /// The email button stays disabled while the request runs and is re-enabled in finally,
        /// whatever the outcome.
        /// </summary>
        private async Task CommandActionEmail()
        {
            if (_networkService.IsNetworkAvailable is false)
            {
                await NavigateTo<NetworkUnavailableDialogViewModel>();
                return;
            }

            try
            {
                IsLoading = true;
                EmailCodeUserCommand.Enabled = false;
                var response = await Load.Get().WithOptions(new Load.ProxyOptions(false, this))
                    .Call<SendOtpResponse>(this._loginService.SendOtpEmail);
                // The could-not-deliver code is checked before success, so a response carrying it
                // goes to the failure screen even if it also reports success.
                if (response != null && response.Value.ContainsMessageCode("MessageCode_Message_OTPEmailCouldNotDeliver"))
                {
                    await NavigateTo<AuthCodeFailedSmsEmailViewModel>();
                }
                else if (response != null && response.IsSuccess && response.Value.IsValid)
                {
                    Message = response.Value.Info.Message;
                }
                else
                {
                    // First() throws on an empty list; the catch then sets the generic error.
                    // Failure codes other than lockout leave ErrorMessage as it was.
                    var message = response.Value.Messages.First();

                    if (response.Value.ContainsOneOrMoreMessageCodes(MessageCodes.AccountLockoutCodes))
                    {
                        this._sessionRepository.CurrentAccessLevel = AccessLevel.Locked;
                        LockedOutAuthCodeViewModel.lockoutMessage = message.Message;
                        ChangePresentation(new LockedOutAuthCodePresentationHint());
                    }
                }
            }
            catch(Exception e)
            {
                ErrorMessage = Load.DefaultInvalidRequestMessage;
            }
            finally
            {
                EmailCodeUserCommand.Enabled = true;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Called by Initialize and by the resend button. It sends the SMS or default code request
        /// and sets the header, message and email button from the message code in the reply.
        /// </summary>
        private async Task CommandActionResend()
        {
            if (_networkService.IsNetworkAvailable is false)
            {
                await NavigateTo<NetworkUnavailableDialogViewModel>();
                return;
            }

            // After an SMS has gone out, resending uses the email path, and the resend command's
            // own enable and loading handling is skipped.
            if (_isMobile)
            {
                await CommandActionEmail();
                return;
            }

            try
            {
                IsLoading = true;
                ResendCodeUserCommand.Enabled = false;
                var response = await Load.Get().WithOptions(new Load.ProxyOptions(false, this))
                    .Call<SendOtpResponse>(this._loginService.SendOtp);
                // SMS delivered: the header switches to the SMS variant and the email option is
                // both hidden and disabled.
                if (response != null && response.Value.ContainsMessageCode("MessageCode_Message_OTPSMSSent"))
                {
                    _isMobile = true;
                    Header = MfaSmsNotSentHeader;
                    Message = response.Value.Info.Message;
                    EmailButtonVisibility = false;
                    EmailCodeUserCommand.Enabled = false;
                }
                else if (response != null && response.Value.ContainsMessageCode("MessageCode_Message_OTPCouldNotDeliver"))
                {
                    await NavigateTo<AuthCodeFailedSmsEmailViewModel>();
                }
                else if (response != null && response.IsSuccess && response.Value.IsValid)
                {

                    // Plain success resets the SMS mode; the email button is offered only when the
                    // server reports email OTP is available.
                    _isMobile = false;
                    Header = MfaAuthenticationCodeHeader;
                    Message = response.Value.Info.Message;
                    EmailCodeUserCommand.Enabled = response.Value.Info.EmailOtpAvailable;
                    EmailButtonVisibility = response.Value.Info.EmailOtpAvailable;
                }
                else
                {
                    var message = response.Value.Messages.First();

                    if (response.Value.ContainsOneOrMoreMessageCodes(MessageCodes.AccountLockoutCodes))
                    {
                        this._sessionRepository.CurrentAccessLevel = AccessLevel.Locked;
                        LockedOutAuthCodeViewModel.lockoutMessage = message.Message;
                        ChangePresentation(new LockedOutAuthCodePresentationHint());
                        // Returning inside try still runs finally, so the resend button is
                        // re-enabled and loading cleared even on lockout.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = Load.DefaultInvalidRequestMessage;
            }
            finally
            {
                ResendCodeUserCommand.Enabled = true;
                IsLoading = false;
            }
        }

        private async Task CommandActionCancel()
        {
            await _navigationService.Close(this);
        }

        /// <summary>
        /// Each dialog branch raises access to RefreshTokenRetrieved and closes this screen before
        /// opening the result. If the fetch fails, nothing happens and the user stays on this
        /// screen. Any action not listed falls through to a full session start.
        /// </summary>
        private async Task ExecuteCompletionAction()
        {
            if (CompleteAction == CompletionAction.ShowAccountNumber)
            {
                var result = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call<bool, StringResponse>(Mvx.Resolve<ISettingsRepository>().FetchMemberNumber, false);

                if (result.IsSuccess)
                {
                    this._sessionRepository.CurrentAccessLevel = AccessLevel.RefreshTokenRetrieved;
                    await _navigationService.Close(this);

                    var parameters = new AccountNumberDialogParameters(result.Value.Info);
                    await _navigationService.Navigate<AccountNumberDialogViewModel, AccountNumberDialogParameters>(parameters);
                }
            }
            else if (CompleteAction == CompletionAction.ShowMicrAccountNumber)
            {
                var accountService = Mvx.Resolve<IAccountService>();
                // DataToDisplayOnDialog holds the account request as JSON in this case; it is
                // deserialized and posted unchanged.
                var result = await Load.Post(JsonConvert.DeserializeObject<Models.API.Account.Request>(DataToDisplayOnDialog))
                    .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call<StringResponse>(accountService.GetMicrAccountNumber);

                if (result.IsSuccess)
                {
                    this._sessionRepository.CurrentAccessLevel = AccessLevel.RefreshTokenRetrieved;
                    await _navigationService.Close(this);

                    var parameters = new MicrAccountNumberDialogParameters(result.Value.Info);
                    await _navigationService.Navigate<MicrAccountNumberDialogViewModel, MicrAccountNumberDialogParameters>(parameters);
                }
            }
            else if (CompleteAction == CompletionAction.ShowCardActivation)
            {
                this._sessionRepository.CurrentAccessLevel = AccessLevel.RefreshTokenRetrieved;
                await _navigationService.Close(this);
                await _navigationService.Navigate<ActivateCardNumberViewModel>();
            }
            else
            {
                await CreateUserSession();
            }
        }

        /// <summary>
        /// Runs after a normal sign-in. It writes the e-sign storage values and flips the
        /// fingerprint setting, then picks the next screen.
        /// </summary>
        private async Task CreateUserSession()
        {
            // Both secure-storage writes run concurrently and are awaited together before the flow
            // goes on.
            await Task.WhenAll(
                _secureStorage.Put(StorageKeys.ESignStatus, Convert.ToString(false)),
                _secureStorage.Put(StorageKeys.ESignHttpResponse, Convert.ToString(3)));

            // The setting is toggled on presence: if the key already exists it becomes false, and
            // if it is absent it is created as true.
            if (this._settingsService.Contains(StorageKeys.DeviceEnrolledForFingerprint))
            {
                this._settingsService.AddOrUpdateValue(StorageKeys.DeviceEnrolledForFingerprint, false);
            }
            else
            {
                this._settingsService.AddOrUpdateValue(StorageKeys.DeviceEnrolledForFingerprint, true);
            }

            // A required e-sign takes priority over every option screen; the login options go
            // along in ESignParameters, and the method returns.
            if (this._eSignInfo != null)
            {
                if (this._eSignInfo.ESignRequired)
                {
                    var eSignParameters = new ESignParameters(this._eSignInfo, false, _loginOptionParameters);

                    await _navigationService.Navigate<ESignViewModel, ESignParameters>(eSignParameters);

                    return;
                }
            }

            // The first true flag wins, in the order fingerprint, PIN, balance preview; with none
            // set, the dashboard opens.
            if (this._loginOptionParameters.CheckEnableFingerprint)
            {
                await _navigationService.Navigate<EnableFingerprintViewModel, LoginOptionParameters>(this._loginOptionParameters);
            }
            else if(this._loginOptionParameters.CheckEnablePIN)
            {
                await _navigationService.Navigate<EnablePINViewModel, LoginOptionParameters>(this._loginOptionParameters);
            }
            else if(this._loginOptionParameters.CheckEnableBalancePreview)
            {
                await _navigationService.Navigate<EnableBalancePreviewViewModel, LoginOptionParameters>(this._loginOptionParameters);
            }
            else
            {
                await _navigationService.Navigate<DashboardViewModel>();
            }
        }

        /// <summary>
        /// Fails through Conditions on a null parameter; the action and the dialog data are read
        /// later by ExecuteCompletionAction.
        /// </summary>
        public void Prepare(AuthenticationCodeParameters parameter)
        {
            Condition.Requires(parameter).IsNotNull();

            CompleteAction = parameter.Action;
            DataToDisplayOnDialog = parameter.DataToDisplayOnDialog;
        }

        public void Prepare(LoginOptionParameters parameter)
        {
            // The field is assigned before the null check, so a null parameter is stored before
            // the exception is thrown.
            _loginOptionParameters = parameter;
            Condition.Requires(_loginOptionParameters).IsNotNull();

            // Active and RefreshTokenRetrieved are kept; any other level, for example Locked, is
            // reset to Inactive for this attempt.
            if (this._sessionRepository.CurrentAccessLevel != AccessLevel.Active
                && this._sessionRepository.CurrentAccessLevel != AccessLevel.RefreshTokenRetrieved)
            {
                this._sessionRepository.CurrentAccessLevel = AccessLevel.Inactive;
            }

            // Restarts the inactivity timer using a service resolved from the container rather
            // than the injected _timeoutService.
            Mvx.Resolve<ITimeoutService>().ResetTimer();
        }

        public AsyncUserCommand ResendCodeUserCommand
        {
            get { return _resendCodeUserCommand; }
        }

        public AsyncUserCommand EmailCodeUserCommand
        {
            get { return _emailCodeUserCommand; }
        }

        public MvxAsyncCommand<string> ValidateCodeCommand
        {
            get
            {
                return _validateCodeCommand;
            }
        }

        public MvxAsyncCommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
            // Assigned once in the constructor; the private setter keeps bindings from replacing
            // the command.
            private set
            {
                _cancelCommand = value;
            }
        }
        #endregion
    }
}
