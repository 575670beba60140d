/*
 * Confirms a newly entered PIN against the one carried in the screen's parameter, then stores it
 * together with an elevation token. When no token exists yet, a fresh GUID is first posted to the
 * login service, and it is saved locally only if that call succeeds. An existing token is saved
 * again under the new PIN. After a successful save, fingerprint and PIN settings are switched on
 * as the parameter requests, a PinUpdatedMessage is published and the screen closes.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using static SelvaVan.Core.Utilities.Load;
using SelvaVan.Core.ViewModels.Login;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Settings
{
    public class ConfirmNewPinViewModel : BasePINConfirmationViewModel
    {
        private readonly IMvxMessenger _messenger;

        public override string HelpKey { get { return "pinEntry"; } }

        public ConfirmNewPinViewModel(ISecureStorageService secureStorageService, ISettings settings, ILoginService loginService, IMvxMessenger messenger) : base(secureStorageService, settings, loginService)
        {
            _messenger = messenger;
            Title = StringServices.LocalizedString("Confirm Pin", "");
        }

        public string Header { get { return StringServices.LocalizedString("Confirm new PIN", ""); } }
        public string Subheader { get { return StringServices.LocalizedString("Re-enter your 6-digit PIN.", ""); } }

        /// <summary>
        /// Runs only after Map has saved the token with the PIN; when fingerprint is requested, the
        /// same token is saved a second time with null in place of the PIN.
        /// </summary>
        protected override async Task PinSavedSuccessfully()
        {
            if (Parameter.CheckEnableFingerprint)
            {
                await _secureStorageService.SaveElevationTokenAsync(Parameter.ElevationToken, null);
                _settingsService.AddOrUpdateValue<bool>(Constants.SettingsKeys.FingerprintEnabled, true);
            }

            if (Parameter.CheckEnablePIN)
            {
                _settings.AddOrUpdateValue<bool>(Constants.SettingsKeys.PinEnabled, true);
            }

            // Subscribers receive the message before the screen is closed.
            _messenger.Publish(new PinUpdatedMessage(this));

            await _navigationService.Close(this);
        }

        protected override async Task PinComplete()
        {
            // Exact string equality, so a PIN differing in any character counts as a mismatch.
            if (PIN == Parameter.PIN)
            {
                // Generate and store an elevation token
                if (Parameter.ElevationToken == null)
                {
                    // The token is stored on Parameter before the call so that the request and the
                    // later Map use the same value.
                    Parameter.ElevationToken = Guid.NewGuid().ToString();

                    var request = new Models.API.ElevatePermissions.Request()
                    {
                        ElevationToken = Parameter.ElevationToken
                    };

                    var response = await Post(request)
                    .WithOptions(ProxyOptions.EnabledLoadableProperty(this))
                    .Call(_loginService.SaveSecureID);

                    // On a failed call the screen stays open and nothing is written to secure
                    // storage or settings; the token is cleared, so a later match registers a new one.
                    if (!response.IsSuccess)
                    {
                        Parameter.ElevationToken = null;
                        return;
                    }

                    await Map(Parameter.ElevationToken);
                }
                else // Update the existing elevation token
                {
                    // The existing token is not sent to the login service again; only local
                    // storage is updated.
                    await Map(Parameter.ElevationToken);
                }

            }
            else
            {
                // On a mismatch the screen closes without saving anything.
                WrongPin();
                await _navigationService.Close(this);
            }
        }

        private async Task Map(string elevationToken)
        {
            // Save changes
            if (await _secureStorageService.SaveElevationTokenAsync(elevationToken, Parameter.PIN))
            {
                await PinSavedSuccessfully();
            }
            else
            {
                // After a failed save no settings change, no message is published and the screen
                // stays open.
                Alert(StringServices.LocalizedString("Error", ""), StringServices.LocalizedString("There was an error while saving your new PIN.", ""));
            }
        }

        public class FinishPresentationHint : PresentationHintHandler
        {
            public FinishPresentationHint(Type handlerType) : base(handlerType)
            {

            }
        }

        /// <summary>
        /// Carries only its sender and lets other view models react to a changed PIN.
        /// </summary>
        public class PinUpdatedMessage : MvxMessage
        {
            public PinUpdatedMessage(object sender) : base(sender)
            {
            }
        }
    }
}
