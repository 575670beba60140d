/*
 * Overrides the success and failure handlers of the security-question login step. On success it
 * stores login-option values, then navigates to the next screen. Prepare stores the login option
 * parameters, requires them to be non-null and resets the inactivity timer. HandleSuccess reads
 * those parameters, so Prepare must run first. On failure the error message is passed to
 * LockedOutAuthCodeViewModel through a static field, and then the lockout presentation is
 * requested.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using Conditions;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Login
{
	[Analytics("Security Question","Login")]
	public class ChallengeQuestionViewModel : BaseChallengeQuestionViewModel, IMvxViewModel<LoginOptionParameters>
	{
		private readonly IMvxMessenger _mvxMessenger;
		LoginOptionParameters _parameters;

		public ChallengeQuestionViewModel(IFingerprintService fingerprintService,
			ISecureStorageService secureStorage, ILoginService loginService, ISessionRepository sessionRepo,
			IMvxMessenger messenger, IAlertService alertService) :
			base(fingerprintService,secureStorage, loginService, sessionRepo, alertService)
		{
			_mvxMessenger = messenger;
			Title = StringServices.LocalizedString("STR_CHALLENGE_ANSWER");
		}

		public void Prepare(LoginOptionParameters parameter)
		{
			_parameters = parameter;
			Condition.Requires(_parameters).IsNotNull();
			Mvx.Resolve<ITimeoutService>().ResetTimer();
		}

		protected async override Task HandleSuccess()
		{
			// Both storage writes run concurrently, and both must finish before the settings
			// update and navigation.
			await Task.WhenAll(
				_secureStorage.Put(StorageKeys.IS_PIN_ON, Convert.ToString(false)),
				_secureStorage.Put(StorageKeys.IS_TOUCH_ON, "3")
			);
			// An existing entry is overwritten with false; only when the key is absent is it
			// created with true.
			if (_settingsService.Contains(AppSettings.ResetAppAfter3MinutesInactive))
				_settingsService.AddOrUpdateValue(AppSettings.ResetAppAfter3MinutesInactive, false);
			else
				_settingsService.AddOrUpdateValue(AppSettings.ResetAppAfter3MinutesInactive, true);

			// An e-sign requirement takes priority over every enable-option screen, and the login
			// parameters travel inside ESignParameters.
			if (_eSignInfo != null && _eSignInfo.ESignRequired)
			{
				var parameters = new ESignParameters(_eSignInfo, false, _parameters);
				await _navigationService.Navigate<ESignViewModel, ESignParameters>(parameters);
			}
			else {
				// Only the first set flag is followed, in the order fingerprint, PIN, balance
				// preview; with none set, the dashboard opens.
				if (_parameters.CheckEnableFingerprint)
				{
					await _navigationService.Navigate<EnableFingerprintViewModel, LoginOptionParameters>(_parameters);
				}
				else if (_parameters.CheckEnablePIN)
				{
					await _navigationService.Navigate<EnablePINViewModel, LoginOptionParameters>(_parameters);
				}
				else if (_parameters.CheckEnableBalancePreview)
				{
					await _navigationService.Navigate<EnableBalancePreviewViewModel, LoginOptionParameters>(_parameters);
				}
				else
				{
					await _navigationService.Navigate<ViewModels.Dashboard.DashboardViewModel>();
				}
			}
		}

		protected override Task HandleFailure(string errorMessage)
		{
			// The static message is assigned before the hint so the lockout screen can read it
			// when presented.
			LockedOutAuthCodeViewModel.lockoutMessage = errorMessage;
			ChangePresentation(new LockedOutAuthCodePresentationHint());
			return Task.FromResult(true);
		}
	}
}
