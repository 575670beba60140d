/*
 * Asks for the user's current PIN, trades it for an elevation token through secure storage, and
 * then either turns on fingerprint login or opens the screen for a new PIN. Prepare picks the
 * mode, Initialize loads the stored attempt counter, and PinComplete runs after each PIN entry.
 * Storage holds the remaining attempts under "FailCount", while _failCount holds the failures so
 * far. Three failures log the user out.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Login;
using Newtonsoft.Json.Linq;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.ViewModels.Settings;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
	public class ConfirmOldPINViewModel : PINViewModel, IMvxViewModel<ConfirmOldPINParameters>
	{
	    /// <summary>
	    /// Set by Prepare. When true, a correct PIN saves the token and turns on fingerprint login
	    /// instead of opening the new-PIN screen.
	    /// </summary>
	    bool _enablingFingerprint;
        /// <summary>
        /// Failures so far. The stored "FailCount" is always 3 minus this value.
        /// </summary>
        int _failCount;
        string _header;
        string _subheader;
        readonly ISecureStorageService _secureStorage;
	    readonly ILogoutService _logoutService;

	    public ConfirmOldPINViewModel(ISecureStorageService secureStorage, ILogoutService logoutService)
		{
            this._secureStorage = secureStorage;
			this._logoutService = logoutService;
		    Header = StringServices.LocalizedString("Enter_Your_Current_Aldevo_PIN_ENTER_YOUR_CURRENT_ALDEVO_PIN");
			Subheader = StringServices.LocalizedString("Enter_Your_PIN_ENTER_YOUR_PIN");
		}

		#region BaseViewmodel
        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }
        public string Subheader
	    {
	        get { return _subheader; }
            set { SetProperty(ref _subheader, value); }
	    }
		#endregion

        public void Prepare(ConfirmOldPINParameters parameter)
        {
            _enablingFingerprint = parameter.EnablingFingerprint;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // A missing entry defaults to "3", which gives zero failures. A stored "1" gives two
            // failures, so one more wrong PIN reaches the limit.
            var failCountstring = await _secureStorage.Get("FailCount", Convert.ToString(3));
            _failCount = 3 - Convert.ToInt32(failCountstring);
        }

        protected override async Task PinComplete()
        {
            Result<string> result;
            try
            {
                // A FormatException becomes a failed result, so badly formed input counts as a
                // wrong attempt.
                result = await _secureStorage.GetElevationTokenWithPINAsync(PIN);
            }
            catch (FormatException ex)
            {
                result = Result.FromErrorMessage<string>(ex.Message);
            }
            if (result.IsSuccess)
            {
                _failCount = 0;
                // A correct PIN restores all three remaining attempts.
                await _secureStorage.Put("FailCount", Convert.ToString(3));
                if (_enablingFingerprint)
                {
                    // The token is only stored in fingerprint mode. Otherwise it is passed on to
                    // the next screen.
                    await _secureStorage.SaveElevationTokenAsync(result.Value);
                    this._settingsService.AddOrUpdateValue(Constants.SettingsKeys.FingerprintEnabled, true);
                    await _navigationService.Close(this);
                }
                else
                {
					var parameters = new LoginOptionParameters { ElevationToken = result.Value };
                    await _navigationService.Navigate<CreateOrUpdatePinViewModel, LoginOptionParameters>(parameters);
                }
            }
            else
            {
                _failCount = _failCount + 1;
                // For example, a second failure stores "1".
                await _secureStorage.Put("FailCount", Convert.ToString(3 - _failCount));
                WrongPin();
                Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    {"SelvaVan_-_Login", "There_was_a_problem_logging_you_in_-_Please_try_again_THERE_IS_A_PROBLEM_ACCESSING_YOUR_ACCOUNT_-_PLEASE_TRY_AGAIN"}
                };
                _analyticsService.SendEvent("DasboardSettings", "PIN_Set_Failed_AuthException", null, parameters);
                // The return skips clearing the PIN, because the user is logged out.
                if (_failCount >= 3)
                {
                    await _logoutService.Logout();
                    await this.NavigateTo<LoginViewModel>();
                    return;
                }
                // Clears the entry so the user can try again.
                PIN = string.Empty;
            }
        }
    }
}
