/*
 * Takes a new PIN as the first step of setting it. Navigation hands in login options through
 * Prepare, and when the inherited PIN entry finishes, PinComplete copies the PIN into them and
 * opens the confirmation screen with the same object.
 */
using System;
using System.Threading.Tasks;

using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Settings
{
    public class CreateOrUpdatePinViewModel : PINViewModel, IMvxViewModel<LoginOptionParameters>
	{
        /// <summary>
        /// Set only by Prepare, and PinComplete dereferences it, so Prepare must run first.
        /// </summary>
        LoginOptionParameters _loginOptions;

        public override string HelpKey { get { return Localized.HelpKeys.Settings_Pin; } }

        public string Header => StringServices.LocalizedString(Localized.Strings.PIN_Enter_New_Pin);
        public string Subheader => StringServices.LocalizedString(Localized.Strings.PIN_Enter_New_Pin_Subheader);

        public CreateOrUpdatePinViewModel()
        {
            Title = StringServices.LocalizedString(Localized.Strings.Settings_Pin);
        }

        protected override async Task PinComplete()
        {
            _loginOptions.PIN = PIN;
            await _navigationService.Navigate<ConfirmNewPinViewModel, LoginOptionParameters>(_loginOptions);
            // Cleared after navigation returns, since the value is already held in the options.
            PIN = string.Empty;
        }

        public void Prepare(LoginOptionParameters parameter)
        {
            _loginOptions = parameter;
        }
    }
}
