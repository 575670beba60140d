/*
 * Unlocks the app with a PIN: the PIN is used to read an elevation token from secure storage, the
 * server checks that token, and on success the session is raised to elevated access and the user
 * is sent onward. Wrong PINs are counted, and the remaining attempts are written back to secure
 * storage, so the count carries over between visits to this screen. Reaching the limit resets the
 * app and closes this screen. Initialize restores the wrong-PIN count, and Prepare records whether
 * fingerprint login failed, which changes where a successful login leads.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using SelvaVan.Core.Models.API.ElevatePermissions;
using SelvaVan.Core.Models.API.Settings.SettingsInfo;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Messages;
using System.Collections.Generic;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics("Login Pin", "Login")]
    public class PINLoginViewModel : PINViewModel, IMvxViewModel<PINLoginParameters>
    {
        private readonly ISecureStorageService _secureStorage;
        private readonly ILoginService _loginService;
        private readonly IMvxMessenger _messenger;
        private readonly ISettingsRepository _settingsRepo;
        private readonly IAlertService _alertService;

        public bool FingerprintFailed { get; set; }
        /// <summary>
        /// Derived from the stored remaining-attempts value, not counted from zero, so earlier
        /// failures still count.
        /// </summary>
        private int _numWrongPins;

        public PINLoginViewModel(
            ISecureStorageService secureStorage
            , ILoginService loginService
            , IMvxMessenger messenger
            , ISettingsRepository settingsRepo
            , IAlertService alertService)
        {
            _secureStorage = secureStorage;
            _loginService = loginService;
            _messenger = messenger;
            _settingsRepo = settingsRepo;
            _alertService = alertService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // With nothing stored, the default is MaxTries, so the count starts at 0. If MaxTries
            // were 5 and the store held "3", _numWrongPins becomes 5 - 3 = 2.
            var attemptsLeft = await _secureStorage.Get(Constants.SecurityKeys.NumberOfPinAttemptsRemaining, Convert.ToString(Constants.SecurityKeys.MaxTries));
            _numWrongPins = Constants.SecurityKeys.MaxTries - Convert.ToInt32(attemptsLeft);
        }

        public void Prepare(PINLoginParameters parameter)
        {
            FingerprintFailed = parameter.FingerprintResultFailed;
        }

        protected override async Task PinComplete()
        {
            IsLoading = true;

            Result<string> tokenResult = null;
            try
            {
                // The PIN unlocks the stored token, so a wrong PIN gives an error result rather
                // than a token.
                tokenResult = await _secureStorage.GetElevationTokenWithPINAsync(PIN);
            }
            catch (FormatException ex)
            {
                // A FormatException from the lookup is turned into an error result, so it is
                // counted as a wrong PIN instead of escaping.
                tokenResult = Result.FromErrorMessage<string>(ex.Message);
            }
            
            if(tokenResult.IsError)
            {
                _numWrongPins++;

                // Saved at once so closing the screen cannot reset the counter. If MaxTries were
                // 5, the third wrong PIN stores "2".
                await _secureStorage.Put(Constants.SecurityKeys.NumberOfPinAttemptsRemaining, Convert.ToString(Constants.SecurityKeys.MaxTries - _numWrongPins));

                //analytics
                Dictionary<string, string> attributes = new Dictionary<string, string>()
                {
                   { "PIN", "WrongPIN" }
                };
                _analyticsService.SendEvent(Constants.AnalyticsKeys.ErrorCategory, "LogInSuccess", null, attributes);

                WrongPin();

                // Uses >= so that a count restored at or above the limit still triggers the reset.
                // The PIN is still cleared below after the navigation.
                if (_numWrongPins >= Constants.SecurityKeys.MaxTries)
                {
                    await GoBackToGenericLogin();
                }

                PIN = string.Empty;
            }
            else
            {

                await TryAuth(tokenResult.Value);

            }

            IsLoading = false;
        }

        private async Task TryAuth(string elevationToken)
        {
            var loadableResult = await Load.Post(new Models.API.ElevatePermissions.Request { ElevationToken = elevationToken })
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_loginService.ValidateSecureID);

            // Success needs both a successful call and a valid secure ID from the server. Any
            // other outcome falls into the else branch.
            if (loadableResult.IsSuccess && loadableResult.Value.ValidateSecureIdInfo.IsValidSecureId)
            {
                IsLoading = true;
                var eSign = loadableResult.Value.ValidateSecureIdInfo.ESign;

                // Clears the expired-tokens flag and restores the full attempt count. Both writes
                // run while the access level and analytics are set, and are awaited before the
                // settings change.
                var saveTask = Task.WhenAll(
                    _secureStorage.Put(Constants.SecurityKeys.TokensExpired, Convert.ToString(false)),
                    _secureStorage.Put(Constants.SecurityKeys.NumberOfPinAttemptsRemaining, Convert.ToString(Constants.SecurityKeys.MaxTries))
                );
                MvvmCross.Platform.Mvx.Resolve<ISessionRepository>().CurrentAccessLevel = AccessLevel.Elevated;
                _analyticsService.SetUserID(loadableResult.Value.ValidateSecureIdInfo.PlatformToken);

                //analytics
                Dictionary<string, string> loginAttributes = new Dictionary<string, string>()
                {
                   { "LoginMethod", "PIN" }
                };
                _analyticsService.SendEvent("Login", "LogInSuccess", "PIN", loginAttributes);

                await saveTask;

                if (_settingsService.Contains(Constants.SettingsKeys.TwoStepVerification, false))
                {
                    _settingsService.AddOrUpdateValue(
                        Constants.SettingsKeys.TwoStepVerification, false, false);
                }
                else
                {
                    _settingsService.AddOrUpdateValue(
                        Constants.SettingsKeys.TwoStepVerification, true, false);
                }

                // Settings are fetched before navigating, so the next screen starts with them
                // loaded.
                await Load.Get().Call(_settingsRepo.FetchSettingsInfo, false);

                // Routing priority: a required e-signature comes first, then the fingerprint
                // dialog, and otherwise the dashboard.
                if(eSign != null && eSign.ESignRequired == true)
                {
                    var eSignParams = new ESignParameters(eSign, false);
                    await _navigationService.Navigate<ESignViewModel, ESignParameters>(eSignParams);
                }
                else if (FingerprintFailed == true)
                {
                     await _navigationService.Navigate<FingerprintsUpdatedDialogViewModel>();
                }
                else
                {
                    await _navigationService.Navigate<DashboardViewModel>();
                }

                IsLoading = false;
            }
            else
            {
                var error = loadableResult.Value;
                // Only a NoHealth status leads to the expiry dialog and logout. Other failures
                // return and leave the user on the PIN screen, and PinComplete then clears
                // IsLoading.
                if(error == null || error.HttpStatusCode != (int)SelvaVan.Core.Services.API.HttpStatusCode.NoHealth)
                {
                    return;
                }

                //dialog saying session expired, go back to generic login
                await AlertAsync(StringServices.LocalizedString(Constants.Strings.StringLoginExpiredTitle), StringServices.LocalizedString(Constants.Strings.StringLoginExpiredMessage));
                await GoBackToGenericLogin();
            }
        }

        /// <summary>
        /// Publishes the reset before closing, so the app is reset by the time this screen leaves
        /// the navigation stack.
        /// </summary>
        private async Task GoBackToGenericLogin()
        {
            //Logout
            _messenger.Publish<ResetAppMessage>(new ResetAppMessage(this, true, false));

            await _navigationService.Close(this);
        }
    }
}
