/*
 * Runs the login step that offers to turn on fingerprint sign-in. Initialize reads the supported
 * biometric type from a resolved fingerprint service and binds two commands: Enable runs
 * SaveFingerPrint, and No thanks runs NoThanks. SaveFingerPrint makes a random elevation token,
 * stores it locally, posts it to the login service and records the outcome in settings. A
 * successful enable and a decline both end in UpdateLogin, which writes the choice into the shared
 * Parameter and navigates to EnablePINViewModel with it.
 */
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.ElevatePermissions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;
using static SelvaVan.Core.Utilities.Load;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics("Enable Touch ID", "Login")]
    public class EnableFingerprintViewModel : BaseEnableViewModel
    {
        #region Fields

        private readonly ISecureStorageService _secureStorageService;
        private readonly IPlatformInfoService _platformInfoService;
        private readonly ILoginService _loginService;

        private string _detailText;
        private BiometricType _biometricType;
        private AsyncUserCommand _enableUserCommand;
        private AsyncUserCommand _noThanksUserCommand;

        #endregion // Fields

        #region Constructor

        public EnableFingerprintViewModel(
            ISecureStorageService secureStorageService,
            IPlatformInfoService platformInfoService,
            ILoginService loginService)
        {
            _secureStorageService = secureStorageService;
            _loginService = loginService;

            _platformInfoService = platformInfoService;
            // The title is the localized prefix, one space, then the platform's name for its
            // fingerprint technology.
            Title = StringServices.LocalizedString("FingerprintAccess") + $" {_platformInfoService.FingerprintTechnologyName}";
        }

        #endregion // Constructor

        #region Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            var fingerprintService = Mvx.Resolve<IFingerprintService>();
            // If no fingerprint service resolves, the view falls back to BiometricType.None.
            BiometricType = (fingerprintService != null)
                            ? fingerprintService.SupportedBiometricType
                            : BiometricType.None;

            // The commands are created here rather than in the constructor, so they stay null
            // until Initialize has run.
            EnableUserCommand = new AsyncUserCommand(SaveFingerPrint, StringServices.LocalizedString("Enable"));
            DetailText = StringServices.LocalizedString("EnableFingerPrintMessage", _platformInfoService.FingerprintTechnologyName);
            Header = StringServices.LocalizedString("Turn_OnFingerPrint", _platformInfoService.FingerprintTechnologyName);
            NoThanksUserCommand = new AsyncUserCommand(NoThanks, StringServices.LocalizedString("NoThanks"));
        }

        private async Task SaveFingerPrint()
        {
            // Each attempt generates a fresh GUID token and keeps it on Parameter, so the
            // navigation that follows carries it forward.
            Parameter.ElevationToken = Guid.NewGuid().ToString();
            var saveTokenResult = await _secureStorageService.SaveElevationTokenAsync(Parameter.ElevationToken);
            // If the local save fails, the method stops before the analytics event and the network
            // call, and the fingerprint setting is left as it was.
            if (saveTokenResult == false)
            {
                Alert(message: "Error", title: "There was an error creating your security token.");
                return;
            }

            _analyticsService.SendEvent("EnableFingerPrint, SaveFingerPrint", "EnableFingerPrint");

            var request = new Request { ElevationToken = Parameter.ElevationToken };
            // Only IsSuccess and IsCancelled of the wrapped result are read; the BooleanResponse
            // itself is not inspected.
            Result<BooleanResponse> saveResult = await Post<Request>(request)
                                               .WithOptions(ProxyOptions.EnabledLoadableProperty(this))
                                               .Call(_loginService.SaveSecureID);

            if (saveResult.IsSuccess)
            {
                _settingsService.AddOrUpdateValue(Constants.SettingsKeys.FingerprintEnabled, true);

                await UpdateLogin(true);
            }
            else
            {
                // A cancelled call shows no alert but still turns the setting off. On any failure
                // there is no navigation, so the user stays on this screen and can try again.
                if (saveResult.IsCancelled == false)
                {
                    Alert(message: StringServices.LocalizedString("ElevatedSecurity_ResponseCodeFailed_Message"), title: StringServices.LocalizedString("GeneralError"));
                }

                _settingsService.AddOrUpdateValue(Constants.SettingsKeys.FingerprintEnabled, false);
            }
        }

        private async Task NoThanks()
        {
            // Declining writes false before navigating, so a previous true value does not carry
            // over.
            _settingsService.AddOrUpdateValue(Constants.SettingsKeys.FingerprintEnabled, false);

            await UpdateLogin(false);
        }

        private async Task UpdateLogin(bool didEnableFingerprint)
        {
            // Parameter is the object handed to EnablePINViewModel, so this flag and any token set
            // in SaveFingerPrint reach the next step.
            Parameter.DidEnableFingerprint = didEnableFingerprint;
            await _navigationService.Navigate<EnablePINViewModel, LoginOptionParameters>(Parameter);
        }

        #endregion // Methods

        #region Binding Properties

        /// <summary>
        /// The setters raise change notifications through SetProperty, so values assigned in
        /// Initialize update the bound view.
        /// </summary>
        public override string DetailText
        {
            get { return _detailText; }
            protected set { this.SetProperty(ref _detailText, value); }
        }

        public BiometricType BiometricType
        {
            get { return _biometricType; }
            protected set { this.SetProperty(ref _biometricType, value); }
        }

        public override AsyncUserCommand EnableUserCommand
        {
            get { return _enableUserCommand; }
            set { this.SetProperty(ref _enableUserCommand, value); }
        }

        public override AsyncUserCommand NoThanksUserCommand
        {
            get { return _noThanksUserCommand; }
            set { this.SetProperty(ref _noThanksUserCommand, value); }
        }

        #endregion // Binding Properties
    }
}
