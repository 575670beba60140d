// ReSharper disable MemberCanBePrivate.Global
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Configuration.Disclaimers;
using SelvaVan.Core.Models.API.ValidateSecureId;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Login
{
    /// <summary>
    /// Shows the e-sign disclosure during login or from the dashboard, and lets the user agree,
    /// postpone, open the disclosure as a PDF, or sign off. Prepare stores the navigation
    /// parameters, and Initialize then reads them to hide the Not Now command when skipping is not
    /// allowed and to format the accept-by date. SetDisclaimerText puts in the text from the
    /// disclaimer response and turns the commands on. NotNow and DoAgreeCommand both walk the same
    /// setup order during login: fingerprint, then PIN, then balance preview, then dashboard,
    /// taking the first flag that is set.
    /// </summary>
    public class ESignViewModel : BaseDisclaimerViewModel, IMvxViewModel<ESignParameters>
    {
        /// <summary>
        /// Stays null when Prepare got no parameter. NotNow then goes straight to the dashboard.
        /// </summary>
        private LoginOptionParameters _loginOptionParamter;
        private ESignInfo _eSignInfo;
        private readonly IAlertService _alertService;
        private readonly ILoginService _loginService;
        private readonly ILogoutService _logoutService;
        private readonly IMvxMessenger _messenger;

        #region constructor and initialization

        public ESignViewModel(ILoginService loginService, ILogoutService logoutService, IMvxMessenger messenger, IAlertService alertService)
        {
            _messenger = messenger;
            _alertService = alertService;
            _loginService = loginService;
            _logoutService = logoutService;
            Title = StringServices.LocalizedString("ESignViewModel_ViewTitle");
            ViewAsPDFUserCommand = new ImageUserCommand(ViewAsPdf, Image.PdficonMedium, StringServices.LocalizedString("ESign_ViewAsPdfCommandTitle"), true, true);
            NotNowUserCommand = new AsyncUserCommand(NotNow, StringServices.LocalizedString("ESign_NotNowCommandTitle"), true, false);
            IAgreeUserCommand = new AsyncUserCommand(DoAgreeCommand, StringServices.LocalizedString("ESign_IAgreeCommandTitle"), false, false);
            CloseAndSignOffCommand = new MvxAsyncCommand(CloseAndSignOff);
        }

        /// <summary>
        /// A null parameter leaves every field at its default. Initialize reads
        /// _eSignInfo.CanSkipESign without a check, so Prepare must have been given ESignData
        /// before Initialize runs.
        /// </summary>
        public void Prepare(ESignParameters parameter)
        {
            if (parameter != null)
            {
                NavigatedFromDashboard = parameter.NavigatedFromDashboard;
                _eSignInfo = parameter.ESignData;
                _loginOptionParamter = parameter.LoginParameter;
            }
        }

        public override async Task Initialize()
        {
            // The base initialization is awaited first, so anything it sets up is ready before the
            // commands are changed.
            await base.Initialize();
            if (!_eSignInfo.CanSkipESign)
            {
                NotNowUserCommand.Hidden = true;
            }
            // The "MMMM d, yyyy" pattern gives the full month name, the day with no leading zero
            // and a four-digit year, in the current culture. The result is passed into the
            // localized warning text.
            AcceptByDate = StringServices.LocalizedString("ESignViewModel_E-Signing warning",
                    _eSignInfo.AcceptBeforeDate.ToString("MMMM d, yyyy"));
        }

        /// <summary>
        /// The PDF command is shown and Not Now and I Agree are enabled only after DisclaimerText
        /// is set. This way the user acts on text that has loaded.
        /// </summary>
        protected override void SetDisclaimerText(Models.API.Configuration.Disclaimers.Response disclaimerResponse)
        {
            DisclaimerText = disclaimerResponse.ESign;

            ViewAsPDFUserCommand.Hidden = false;
            NotNowUserCommand.Enabled = true;
            IAgreeUserCommand.Enabled = true;
        }


        #endregion

        #region Public Properties
        public string AcceptByDate
        {
            get { return _acceptByDate; }
            set { SetProperty(ref _acceptByDate, value); }
        }

        public AsyncUserCommand NotNowUserCommand
        {
            get { return _notHowUserCommand; }
            private set { SetProperty(ref _notHowUserCommand, value); }
        }

        public AsyncUserCommand IAgreeUserCommand
        {
            get { return _iAgreeUserCommand; }
            private set { SetProperty(ref _iAgreeUserCommand, value); }
        }

        public ImageUserCommand ViewAsPDFUserCommand
        {
            get { return _viewAsPDFUserCommand; }
            private set { SetProperty(ref _viewAsPDFUserCommand, value); }
        }

        public MvxAsyncCommand CloseAndSignOffCommand
        {
            get { return _signOffCommand; }
            private set { SetProperty(ref _signOffCommand, value); }
        }
        #endregion

        #region PublicFields
        /// <summary>
        /// Set by Prepare. When true, both NotNow and DoAgreeCommand leave the screen instead of
        /// going on with the login setup chain.
        /// </summary>
        public bool NavigatedFromDashboard = false;
        /// <summary>
        /// Public and writable, so whatever value it holds when ViewAsPdf runs is the page that
        /// opens.
        /// </summary>
        public string ESignDisclosureLink = "https://www.creditunion.example/static/uploads/pages/docs/byod_e-sign_disclosure.pdf";
        #endregion

        #region PrivateFields

        private string _acceptByDate = string.Empty;
        private AsyncUserCommand _notHowUserCommand;
        private AsyncUserCommand _iAgreeUserCommand;
        private ImageUserCommand _viewAsPDFUserCommand;
        private MvxAsyncCommand _signOffCommand;
        #endregion

        /// <summary>
        /// From the dashboard this only closes the screen. During login the first true flag wins:
        /// with fingerprint false and PIN true, it goes to the PIN screen even if balance preview
        /// is also true. Unlike DoAgreeCommand, it does not close this screen before it navigates.
        /// </summary>
        private async Task NotNow()
        {
            if (NavigatedFromDashboard)
            {
                await Close();
            }
            else if (_loginOptionParamter != null)
            {
                if (_loginOptionParamter.CheckEnableFingerprint)
                {
                    await _navigationService.Navigate<EnableFingerprintViewModel, LoginOptionParameters>(_loginOptionParamter);
                }
                else if (_loginOptionParamter.CheckEnablePIN)
                {
                    await _navigationService.Navigate<EnablePINViewModel, LoginOptionParameters>(_loginOptionParamter);
                }
                else if (_loginOptionParamter.CheckEnableBalancePreview)
                {
                    await _navigationService.Navigate<EnableBalancePreviewViewModel, LoginOptionParameters>(_loginOptionParamter);
                }
                else
                {
                    await _navigationService.Navigate<DashboardViewModel>();
                }
            }
            else
            {
                await _navigationService.Navigate<DashboardViewModel>();
            }
        }

        public async Task CloseAndSignOff()
        {
            // The flag on the resolved timeout listener is set before SignOff starts, so it is
            // already true for the whole sign-off call.
            MvvmCross.Platform.Mvx.Resolve<TimeoutListenerService>().IsSigningOff = true;

            await _logoutService.SignOff();

            // This screen is closed before the login screen is opened, so the login screen is not
            // pushed on top of the disclosure.
            await Close();
            await _navigationService.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Both paths send the e-sign agreement; from the dashboard it then returns to the
        /// dashboard, during login it goes on with the setup steps. The call result is not checked,
        /// so navigation goes ahead whatever the server answers.
        /// </summary>
        protected override async Task DoAgreeCommand()
        {
            // An empty request body is posted, and both branches send the same agreement call.
            var request = BaseAPIRequest.Empty;
            Result<BooleanResponse> result;
            if (NavigatedFromDashboard)
            {
                result = await Load.Post(request).Call(_loginService.AgreeESign);

                await Close();
                await _navigationService.Navigate<DashboardViewModel>();
            }
            else
            {
                result = await Load.Post(request).Call(_loginService.AgreeESign);
                // This screen is closed first, so the setup screen or dashboard opened next
                // replaces it instead of stacking above it.
                await Close();
                if (_loginOptionParamter.CheckEnableFingerprint)
                {
                    await _navigationService.Navigate<EnableFingerprintViewModel, LoginOptionParameters>(_loginOptionParamter);
                }
                else if (_loginOptionParamter.CheckEnablePIN)
                {
                    await _navigationService.Navigate<EnablePINViewModel, LoginOptionParameters>(_loginOptionParamter);
                }
                else if (_loginOptionParamter.CheckEnableBalancePreview)
                {
                    await _navigationService.Navigate<EnableBalancePreviewViewModel, LoginOptionParameters>(_loginOptionParamter);
                }
                else
                {
                    await _navigationService.Navigate<DashboardViewModel>();
                }
            }
        }

        /// <summary>
        /// Opens ESignDisclosureLink in the web view under a localized title. Being async void, its
        /// navigation is not awaited by whoever invokes it.
        /// </summary>
        private async void ViewAsPdf()
        {
            WebViewParameters viewParameters;
            viewParameters = new WebViewParameters(ESignDisclosureLink, StringServices.LocalizedString("E-Signing"));

            await _navigationService
                    .Navigate<
                        WebViewModel, WebViewParameters>(viewParameters);
        }
    }
}
