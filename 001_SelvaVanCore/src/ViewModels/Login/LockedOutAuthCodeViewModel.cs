/*
 * View model for the locked-out screen. On initialize it clears stored login state through the
 * logout service, then fetches configuration links and keeps the reset-access address if the fetch
 * succeeds. One command closes this screen and opens login. The other does the same and then opens
 * a web view at the reset address, but only if that address was obtained. The subtitle returns a
 * static string that is shared by all instances and can be set from outside.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Login
{
    public class LockedOutAuthCodeViewModel : BaseViewModel
    {
        public static string lockoutMessage = "";
        public string Subtitle
        {
            get
            {
                return lockoutMessage;
            }
        }

        private IMvxMessenger _mvxMessenger;
        private readonly IConfigurationRepository _configurationRepo;
        private readonly ILogoutService _logoutService;
        private string _resetAccess;

        public LockedOutAuthCodeViewModel(IConfigurationRepository configurationRepo,
            ILogoutService logoutService
                                          )
        {
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();
            _configurationRepo = configurationRepo;
            _logoutService = logoutService;
            ResetPasswordCommand = new AsyncUserCommand(ClearLoginAndResetPassword, "Get Code", true, false);
            Title = StringServices.LocalizedString("title_locked");
            GoToLoginCommand = new AsyncUserCommand(GotoLogin, "Go To Login", true, false);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            _logoutService.ClearAll();
            // If this fetch fails, _resetAccess stays null, and the reset command then does
            // nothing.
            var response = await Load.Get()
                                     .WithOptions(Load.ProxyOptions.DisabledUserAlert)
                                     .Call(_configurationRepo.FetchLinks, false);

            if (response.IsSuccess)
            {
                _resetAccess = response.Value.ResetAccess;
            }
        }

        public AsyncUserCommand ResetPasswordCommand
        {
            get { return _resetPasswordCommand; }
            private set { SetProperty(ref _resetPasswordCommand, value); }
        }

        private async Task ClearLoginAndResetPassword()
        {
            // Without a fetched reset address the command quietly returns without navigating.
            if (!string.IsNullOrEmpty(_resetAccess))
            {
                // Login is opened first, so the web view opens after it.
                await GotoLogin();
                await BaseViewModel._navigationService.Navigate<WebViewModel, WebViewParameters>(new WebViewParameters(_resetAccess, StringServices.LocalizedString("alert_forgot_pass")));
            }
        }
        public AsyncUserCommand GoToLoginCommand
        {
            get { return _gotoLoginCommand; }
            private set { SetProperty(ref _gotoLoginCommand, value); }
        }

        private async Task GotoLogin()
        {
            // This screen is closed before login is shown.
            await _navigationService.Close(this);
            await NavigateTo<LoginViewModel>();
        }

        private AsyncUserCommand _resetPasswordCommand;
        private AsyncUserCommand _gotoLoginCommand;
    }
}
