/*
 * Handles the result of the security-question challenge during card activation, on top of the
 * shared challenge base class. On success it clears two fingerprint flags in secure storage, opens
 * the card-number step, and only then sets the session's access level. On failure it closes
 * itself, passes the error text to the lockout screen through a static field, and asks for the
 * lockout presentation.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
    [Analytics("Security Question", "Activate Card")]
    public class ActivateSecurityQuestionViewModel : BaseChallengeQuestionViewModel
    {
        private readonly ISettingsRepository _settingsRepo;
        private readonly ILogoutService _logoutService;

        public override string HelpKey
        {
            get { return Strings.Key_NA; }
        }

        public ActivateSecurityQuestionViewModel(ISettingsRepository settingsRepo, IFingerprintService fingerprintService, ISecureStorageService secureStorage, ILoginService loginService, ISessionRepository sessionRepo, ILogoutService logoutService, IAlertService alertService) : base(fingerprintService, secureStorage, loginService, sessionRepo, alertService)
        {
            _settingsRepo = settingsRepo;
            Title = StringServices.LocalizedString(Strings.Key_Activate);
            _logoutService = logoutService;
        }

        protected override async Task HandleSuccess()
        {
            // Both storage writes run at the same time, and navigation waits for both to finish;
            // each flag is stored as the string "False".
            await Task.WhenAll(
                _secureStorage.Put(SecureStorageKeys.FingerprintSecurity, false.ToString()),
                _secureStorage.Put(SecureStorageKeys.FingerprintActive, false.ToString()));
            await _navigationService.Navigate<ActivateCardNumberViewModel>();
            _sessionRepo.CurrentAccessLevel = AccessLevel.DeviceNonPrimary;
        }

        protected override async Task HandleFailure(string errorMessage)
        {
            await BaseViewModel._navigationService.Close(this);
            // The static message is set before the presentation hint is raised, so the lockout
            // screen has it once it is shown.
            LockedOutAuthCodeViewModel.lockoutMessage = errorMessage;
            ChangePresentation(new LockedOutAuthCodePresentationHint());
        }
    }
}
