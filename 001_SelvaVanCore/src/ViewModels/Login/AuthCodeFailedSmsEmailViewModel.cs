/*
 * Drives the screen shown after a failed SMS or email authentication code. When the view appears,
 * it signs the user out, loads the customer care number from configuration, and rebuilds the
 * support message around that number. The call-support command dials whatever SupportNumber holds
 * at that moment. The login command replaces the navigation stack with the login screen and clears
 * the signing-off flag on the timeout listener. SupportMessage is built from SupportNumber only in
 * the constructor and at the end of ViewAppeared, so it does not follow later changes to
 * SupportNumber.
 */
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API.Configuration.PhoneNumber;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Login
{
    public class AuthCodeFailedSmsEmailViewModel : LoadableViewModel
    {
        private readonly IConfigurationRepository _configRepo;
        private readonly ILogoutService _logoutService;
        private readonly IExternalLinkService _linkService;

        private string _header;
        private string _message;
        private string _supportNumber;
        private string _supportMessage;
        private AsyncUserCommand _callSupportCommand;
        private AsyncUserCommand _goToLoginCommand;

        public AuthCodeFailedSmsEmailViewModel(IConfigurationRepository configRepo, ILogoutService logoutService, IExternalLinkService linkService)
        {
            _configRepo = configRepo;
            _logoutService = logoutService;
            _linkService = linkService;

            Header = Constants.MfaStrings.MfaFailedSmsEmailHeader;
            Message = Constants.MfaStrings.MfaFailedSmsEmailMessage;

            // SupportNumber starts as "?" so the message has something to show until ViewAppeared
            // has finished the configuration call.
            SupportNumber = "?";
            SupportMessage = "If you have questions, please call " + SupportNumber + " to receive assistance.";

            CallSupportCommand = new AsyncUserCommand(() => CallSupport());
            GoToLoginCommand = new AsyncUserCommand(GoToLogin);
        }

        #region Bindings

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string SupportNumber
        {
            get => _supportNumber;
            set => SetProperty(ref _supportNumber, value);
        }

        public string SupportMessage
        {
            get => _supportMessage;
            set => SetProperty(ref _supportMessage, value);
        }

        public AsyncUserCommand CallSupportCommand
        {
            get => _callSupportCommand;
            private set => SetProperty(ref _callSupportCommand, value);
        }

        public AsyncUserCommand GoToLoginCommand
        {
            get => _goToLoginCommand;
            private set => SetProperty(ref _goToLoginCommand, value);
        }

        #endregion

        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            // Sign-off is awaited first, so the phone number is requested only after the logout
            // has finished.
            await DoSignOff();
            var result = await Load.Get().Call(_configRepo.GetPhoneNumber, false);
            if (result.IsSuccess)
            {
                // On success, a null Value, Info or CustomerCare falls back to the fixed number.
                // On failure, SupportNumber keeps its earlier value, which is "?" on the first
                // appearance.
                SupportNumber = result.Value?.Info?.CustomerCare ?? "(800) 555-0199";
            }
            // This line sits outside the success check so the message always matches the current
            // SupportNumber, whether or not the load changed it.
            SupportMessage = "If you have questions, please call " + SupportNumber + " to receive assistance.";
        }

        public async Task DoSignOff()
        {
            await _logoutService.SignOff();
        }


        private async Task CallSupport()
        {
            await _linkService.CallPhoneNumber(SupportNumber);
        }

        public async Task GoToLogin()
        {
            await NavigateTo<LoginViewModel>(new Presentation
            {
                // clear navigation history from previous login attempts
                NavigationStack = Presentation.NavigationStackValue.Replace
            });
            Mvx.Resolve<TimeoutListenerService>().IsSigningOff = false; // this fixes the situation where they select I don't trust this browser, go back, then sign back in
        }
    }
}
