/*
 * Loads start-up messages, account lists and app update configuration through Load.Get().Call,
 * keeping the results in view-model state or app settings. UpdateAccounts merges five account
 * categories into one row list, fills the header total, and opens a credit card account when a
 * card services link points to it. UpdateAppInfoCheck compares the latest version with the one
 * saved from the previous check to decide whether the update prompt is flagged, then saves the new
 * version. GoToMessageCenter opens the message center.
 */
using System;using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Configuration.Configuration;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        private async Task LoadStartUpMessages()
        {
            var messagesResult = await Load.Get().Call<BooleanResponse>(_secureMessagesService.StartUpMessages);
            if (messagesResult.IsSuccess)
            {
                // Keeps the notification of the first Error-type message, or null when there is
                // none; on a failed call _startUpMessage keeps its earlier value.
                _startUpMessage = messagesResult.Value.Messages.Where(x => x.Type == BaseAPIResponse.MessageType.Error).Select(m => m.Notification).FirstOrDefault();
            }
        }

        private async Task UpdateAccounts(bool forceUpdate = false)
        {
            var accountResult = await Load.Get().Call<bool, Models.API.Account.Response>(_service.FetchAccounts, forceUpdate);
            if (accountResult.IsSuccess)
            {
                TotalDepositAmount = accountResult.Value.TotalDepositAmount;
                var accounts = new List<AccountViewModel>();

                accounts.AddRange(accountResult.Value.ShareList.Select(d => new AccountViewModel(d)));
                accounts.AddRange(accountResult.Value.LoanList.Select(l => new AccountViewModel(l)));
                accounts.AddRange(accountResult.Value.CreditCardList.Select(c => new AccountViewModel(c)));
                accounts.AddRange(accountResult.Value.MortgageList.Select(m => new AccountViewModel(m)));
                accounts.AddRange(accountResult.Value.JointAccountList.Select(j => new AccountViewModel(j)));
                // OrderBy is stable, so accounts with equal TabIndex stay in the order share,
                // loan, credit card, mortgage, joint.
                var combinedList = accounts.OrderBy(x => x.TabIndex);
                // Formatted with US English culture regardless of the device locale.
                HeaderViewModel.Heading = TotalDepositAmount.ToString(Account.AmountFormat, Culture.USEnglish);
                HeaderViewModel.HeadingDescription = StringServices.LocalizedString(LocalizedStringKeys.AccountListHeaderText);

                var cardServicesLink = _accountLink.Provide();
                Accounts = new ObservableCollection<RowViewModel>(combinedList);
                if (cardServicesLink != null)
                {
                    // Only credit card rows are searched, so a link whose Id matches a share or
                    // loan account opens nothing.
                    var accountToOpen = Accounts.Where(x => (x as AccountViewModel)?.AccountInfo.RelativeServiceType == ServiceType.CreditCard).Cast<AccountViewModel>().Where(x => x.AccountInfo.Id == cardServicesLink.Id).FirstOrDefault();
                    if (accountToOpen != null)
                        GoToAccount(accountToOpen);
                }
            }
        }

        public async Task UpdateAppInfoCheck()
        {
            var configService = Mvx.Resolve<IConfigurationRepository>();

            var result = await Load.Get().Call<bool, AppUpdateConfigResponse>(configService.GetAppUpdateConfig, true);
            if (result.IsSuccess && result.Value != null)
            {
                // A null or one-character version skips flagging, but the value is still saved
                // below.
                if (result.Value.LatestVersion?.Length > 1)
                {
                    // The flag is set when the update is forced or the version differs from the
                    // saved one; nothing here clears it, so once true it stays true.
                    if (result.Value.IsForcedUpdate || !result.Value.LatestVersion.Equals(_appSettings.GetValue<string>(AppLaunchKeys.ForcedUpdateVersion, AppLaunchKeys.NA)))
                    {
                        _appSettings.AddOrUpdateValue(AppSettingsKeys.ForcedUpdateToShow, true);
                    }
                }

                // Saving the version now means the same version, unforced, will not set the flag
                // again on the next check.
                _appSettings.AddOrUpdateValue(AppLaunchKeys.ForcedUpdateVersion, result.Value.LatestVersion);
                bool forceUpdateToShow = _appSettings.GetValue<bool>(AppSettingsKeys.ForcedUpdateToShow, false);
                // The pop-up needs both an available update and a flag set by this or an earlier
                // check.
                if (result.Value.IsUpdateAvailable && forceUpdateToShow)
                {
                    await HandleAppUpdatePopUp(result);
                }
            }
        }

        private async void GoToMessageCenter()
        {
            await _navigationService.Navigate<MessagesContainerViewModel>();
        }
    }
}
