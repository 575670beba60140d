/*
 * Completes PIN setup once the base class has stored the elevation token. It records an analytics
 * event, marks the PIN as enabled in settings and moves on to either the balance preview screen or
 * the dashboard.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using System;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.Models.API.ElevatePermissions;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Messages;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics("Confirm Pin", "Login")]
    public class PINConfirmationViewModel : BasePINConfirmationViewModel
    {
        public PINConfirmationViewModel(ISecureStorageService secureStorageService, ISettings settings, ILoginService loginService) : base(secureStorageService, settings, loginService) { }

        public string Header => StringServices.LocalizedString(StringConstant.PINConfirmHeader);
        public string Subheader => StringServices.LocalizedString(StringConstant.PINConfirmMessage);

        protected async override Task PinSavedSuccessfully()
        {
            _analyticsService.SendEvent("ElevatePermissions", "Permission Elevation Permitted");

            // This runs only after a successful secure save, so the flag is never set for a PIN
            // whose token was not stored.
            _settings.AddOrUpdateValue(Constants.SettingsKeys.PinEnabled, true);

            // The flag on the incoming parameter picks the next screen, and the same parameter
            // object is passed on, token included.
            if (Parameter.CheckEnableBalancePreview)
            {
                await _navigationService.Navigate<EnableBalancePreviewViewModel, LoginOptionParameters>(Parameter);
            }
            else
            {
                await _navigationService.Navigate<DashboardViewModel>();
            }
        }
    }
}
