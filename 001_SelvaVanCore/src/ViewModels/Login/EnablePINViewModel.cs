/*
 * Offers the user the choice to turn on PIN login, with wording that depends on whether
 * fingerprint login was just enabled. Initialize builds the header, detail text and both commands
 * from Parameter, so the commands are null until it has run. Enabling forwards Parameter to PIN
 * creation. Declining stores PIN as disabled, then moves on to the balance preview offer or to the
 * dashboard.
 */
namespace SelvaVan.Core.ViewModels.Login
{
    using SelvaVan.Core.Services;
    using SelvaVan.Core.ViewModels.Dashboard;
    using MvvmCross.Core.ViewModels;
    using System;
    using System.Threading.Tasks;

    [Analytics("Enable Pin", Constants.AnalyticsKeys.LoginContentGrouping)]
    public class EnablePINViewModel : BaseEnableViewModel
    {
        private readonly IPlatformInfoService _platformService;
        private string _detailText;
        private AsyncUserCommand _enableUserCommand;
        private AsyncUserCommand _noThanksUserCommand;

        public EnablePINViewModel(IPlatformInfoService platformService)
        {
            _platformService = platformService;
            Title = StringServices.LocalizedString("EnablePINTitle");
        }

        public override string DetailText
        {
            get { return _detailText; }
            protected set { SetProperty(ref _detailText, value); }
        }

        public override async Task Initialize()
        {
            // The base Initialize runs first because the branches below read Parameter.
            await base.Initialize();

            Header = Parameter.DidEnableFingerprint ? StringServices.LocalizedString("NoThankPinOnlyFormTitle") : StringServices.LocalizedString("NoThankPinOnlyFormTitleDefault");
            NoThanksUserCommand = new AsyncUserCommand(NoThanksAction, StringServices.LocalizedString("NoThankPinFormNextButton"), true, Parameter.DidEnableFingerprint);

            // When fingerprint was enabled, the enable button reuses the header's title string
            // rather than the PIN-only wording.
            EnableUserCommand = new AsyncUserCommand(EnableAction, Parameter.DidEnableFingerprint ? StringServices.LocalizedString("NoThankPinOnlyFormTitle") : StringServices.LocalizedString("EnablePinOnlyFormTitle"), true, false);

            // In the fingerprint case, the platform's fingerprint technology name is formatted
            // into the localized detail text.
            DetailText = Parameter.DidEnableFingerprint ? StringServices.LocalizedString("EnableFingerprintDetailText",_platformService.FingerprintTechnologyName) : StringServices.LocalizedString("EnableDetailTextNextAction");
        }

        public override AsyncUserCommand EnableUserCommand
        {
            get { return _enableUserCommand; }
            set { SetProperty(ref _enableUserCommand, value); }
        }

        private async Task EnableAction()
        {
            // Passes the unchanged Parameter on, so CreatePINViewModel receives the same options
            // this screen got.
            await _navigationService.Navigate<CreatePINViewModel, LoginOptionParameters>(Parameter);
        }

        public override AsyncUserCommand NoThanksUserCommand
        {
            get { return _noThanksUserCommand; }
            set { SetProperty(ref _noThanksUserCommand, value); }
        }

        private async Task NoThanksAction()
        {
            // The setting is written before any navigation, so it is stored whichever screen
            // follows.
            _settingsService.AddOrUpdateValue(Constants.SettingsKeys.PinEnabled, false);
            // With the flag set, the balance preview offer comes next; otherwise the dashboard
            // opens without parameters.
            if (Parameter.CheckEnableBalancePreview)
            {
                await  _navigationService.Navigate<EnableBalancePreviewViewModel, LoginOptionParameters>(Parameter);
            }
            else
            {
                await _navigationService.Navigate<DashboardViewModel>();
            }
        }
    }
}
