/*
 * Part of the account list view model that reacts to events and opens dialogs or web views through
 * the shared _navigationService. A nickname change reloads the account list while the IsLoading
 * flag is raised. App update settings from a configuration response are copied into an
 * AppUpdateConfigInfo and handed to the update dialog. A stored maintenance message, when set,
 * opens the maintenance dialog. Two helpers open the authentication web view at the stored
 * add-account or card-enrollment URL.
 */
using SelvaVan.Core.Models.API.Accounts;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API;
using SelvaVan.Core.Services.API.InternationalTransfers.TransferStatus;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Services.Types;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.More.Notifications;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Dashboard.Support.Help;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dashboard.InternationalTransfers.DashBoard;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using System;
using SelvaVan.Core.ViewModels.EnrollCard;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.Models.API.Configuration;
using SelvaVan.Core.Services.API.Configuration;
using Conditions;
using SelvaVan.Core.Services.API.InternationalTransfers.WireTransfer;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using Refit;
using SelvaVan.Core.Models.API.SecureMessages;
using SelvaVan.Core.ViewModels.Dashboard.Settings.ManageShortcuts;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        private async Task OnNicknameUpdated(NicknameUpdatedMessage nicknameUpdatedMessage)
        {
            // IsLoading is set before the await and cleared after it, so the loading state spans
            // the whole account reload.
            IsLoading = true;
            // The active flag is read at the moment of the call and passed to the reload
            // unchanged.
            await GetAccounts(IsCurrentViewModelActive);
            IsLoading = false;
        }

        private async Task CheckForAppUpdates(Result<Models.API.Configuration.Configuration.AppUpdateConfigResponse> response)
        {
            // response.Value is read five times with no null or success check, so the caller must
            // pass a result that carries a value.
            string updateText = response.Value.UpdateText;
            bool isUpdateAvailable = response.Value.IsUpdateAvailable;
            bool isForcedUpdate = response.Value.IsForcedUpdate;
            string appStoreUrl = response.Value.AppStoreUrl;
            string latestVersion = response.Value.LatestVersion;

            // The fields are copied one to one into AppUpdateConfigInfo, which is the parameter
            // type the update dialog view model is navigated with.
            AppUpdateConfigInfo appUpdateInfo = new AppUpdateConfigInfo
            {
                UpdateText = updateText,
                IsUpdateAvailable = isUpdateAvailable,
                IsForcedUpdate = isForcedUpdate,
                AppStoreUrl = appStoreUrl,
                LatestVersion = latestVersion
            };

            // Awaiting the navigation keeps this method's task pending until Navigate completes.
            await _navigationService.Navigate<AppUpdateDialogViewModel, AppUpdateConfigInfo>(appUpdateInfo);
        }


        private async void CheckForScheduledMaintenance()
        {
            // No dialog is shown while the message is null; an empty but non-null message still
            // opens it.
            if (ScheduledMaintenanceDialogMessage != null)
            {
                var parameters = new SystemMaintenanceDialogParameters(message: ScheduledMaintenanceDialogMessage);

                await _navigationService.Navigate<SystemMaintenanceDialogViewModel, SystemMaintenanceDialogParameters>(parameters);
            }
        }

        private async void ReturnToWebForAddBankAccount()
        {
            // The URL comes from the stored _addBankAccountUrl field and the title from the
            // localized string key AddBankAccount.
            var viewModelParameters = new WebViewParameters(
                urlString: _addBankAccountUrl,
                title: StringServices.LocalizedString("AddBankAccount"));

            await _navigationService.Navigate<AuthenticationWebViewModel, WebViewParameters>(viewModelParameters);
        }

        private async void ReturnToWebForNotEnrolledCreditCard()
        {
            // Same pattern as the add-account helper, but with the stored enrollment URL and the
            // EnrollCardTitle localized title.
            var viewModelParameters = new WebViewParameters(
                urlString: _enrollCreditCardUrl,
                title: StringServices.LocalizedString("EnrollCardTitle"));

            await _navigationService.Navigate<AuthenticationWebViewModel, WebViewParameters>(viewModelParameters);
        }
    }
}
