/*
 * Prepares the account list tab when it opens. Below full access it hands off to the timeout
 * listener and stops; otherwise it starts fetching links, e-statements, rows, public configuration
 * and e-sign info together while the settings info is awaited, then builds the swipe menu from
 * what those calls returned. FetchSettingsInfo writes to the header and FetchLogoutUrl fills
 * _logoutLink, so the header must exist before the fetches start, and the link is read only after
 * every task has completed.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Configuration;
using SelvaVan.Core.Models.API.Settings;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        public async override Task Initialize()
        {
            await base.Initialize();

            // Below full access nothing is loaded and the swipe area is never built.
            if (GlobalAccess.CurrentAccessLevel < AccessLevel.Full)
            {
                Mvx.Resolve<TimeoutListenerService>().HandleTimeout();

                return;
            }

            MessageButtonAction = new UserCommand(DoMessageCenter, enabled: true);

            MessageCount = Mvx.Resolve<ISecureMessagesRepository>().LastMessageCount;

            _settings.AddOrUpdateValue(Storage.Key.AccountListLastVisit, DateTime.Today);

            IsLoading = true;

            // The header has to exist before FetchSettingsInfo runs, because that method sets
            // HeaderViewModel.Visible.
            HeaderViewModel = new AccountListHeaderViewModel("", 0m, StringServices.LocalizedString(Resources.TotalDepositBalance), "");

            HeaderViewModel.Heading = StringServices.LocalizedString(Resources.Accounts);

            // These calls are started without awaiting, so they run alongside FetchSettingsInfo.
            var logoutUrlTask = FetchLogoutUrl();
            var estatementsTask = FetchEstatements();
            var rowsTask = InitializeRows(false);
            var publicConfigTask = Load.Get().Call<bool, PublicConfiguration.Response>(_configurationRepository.FetchPublicConfig);
            var esignInfoTask = Load.Get().Call<bool, GetESignInfo.Response>(_configurationRepository.GetESignInfo);

            await FetchSettingsInfo();

            var initializeTasks = new Task[5]
            {
                logoutUrlTask,
                estatementsTask,
                rowsTask,
                publicConfigTask,
                esignInfoTask
            };

            // Once this completes, _logoutLink is set and esignInfoTask.Result can be read without
            // blocking.
            await Task.WhenAll(initializeTasks);

            await CheckForEnhancedMessages();

            IsLoading = false;

            SwipeAreaViewModel = new SwipableAreaViewModel(new ObservableCollection<SwipableAreaViewModel.SwipeViewModel>()
            {
                new SwipableAreaViewModel.SwipeViewModel (Image.Lock, StringServices.LocalizedString(Resources.LockCard), LockCards, false),
                new SwipableAreaViewModel.SwipeViewModel (Image.Bill, StringServices.LocalizedString(Resources.MessageCenter), OpenMessage, shouldCloseArea: true)
            });

            if (!string.IsNullOrEmpty(_logoutLink))
            {
                // Each Insert(0) puts its cell at the front. When every condition holds, the order
                // is important message, e-sign status, logout, lock card, message center.
                SwipeAreaViewModel.Cells.Insert(0, new SwipableAreaViewModel.SwipeViewModel(Image.LogoutLeft,
                    StringServices.LocalizedString(Resources.Logout), LogOut, shouldCloseArea: false));
            }

            if (esignInfoTask.Result.IsSuccess)
            {
                _eSignInfo = esignInfoTask.Result.Value.ESignInfoResult;

                if (_eSignInfo != null && _eSignInfo.ESignRequired)
                {
                    var acceptBeforeDate = _eSignInfo.AcceptBeforeDate.ToString(Text.Format.Date);

                    SwipeAreaViewModel.Cells.Insert(0, new SwipableAreaViewModel.SwipeViewModel(Image.ESignStatusSwipe, StringServices.LocalizedString(Resources.ESignStatus, acceptBeforeDate), OpenESignStatus, false));
                }
            }

            if (CurrentImportMessage != null)
            {
                SwipeAreaViewModel.Cells.Insert(0, new SwipableAreaViewModel.SwipeViewModel(Image.LoginLeft, StringServices.LocalizedString(Resources.ImportantMessage), ImportAction, shouldCloseArea: false));

                if (ShouldShowSystemMaintenance)
                {
                    // In system maintenance the important message opens at once instead of waiting
                    // for a swipe.
                    ImportAction();
                }
            }

            var lastDate = _settings.GetValue(Storage.Key.RateAppLastCheck, default(DateTime));

            // On first use the check date is seeded at a random point 0 to 122 days in the past.
            // For example, a draw of 50 gives a 50-day difference, which passes the 40-day test
            // and shows the prompt now; a draw of 10 shows it about 30 days later.
            if (lastDate == DateTime.MinValue)
            {
                var rand = new Random().Next(123);

                lastDate = DateTime.Now.AddDays(-rand);

                _settings.AddOrUpdateValue(Storage.Key.RateAppLastCheck, lastDate);
            }

            var diff = (DateTime.Now - lastDate);

            // While an important message exists the prompt is skipped and the stored date is left
            // unchanged, so it can show on a later visit.
            if (diff.TotalDays >= 40 && CurrentImportMessage == null)
            {
                lastDate = DateTime.Now;

                _settings.AddOrUpdateValue(Storage.Key.RateAppLastCheck, lastDate);

                await _navigationService.Navigate<RateAppDialogViewModel>();
            }
        }

        private async Task FetchSettingsInfo()
        {
            var settingsInfo = await Load.Get().Call<bool, SettingsInfo.Response>(_serviceAPI.FetchSettingsInfo);

            if (settingsInfo.IsSuccess)
            {
                // If the call fails, the header keeps whatever Visible value it already had.
                HeaderViewModel.Visible = settingsInfo.Value.TotalDepositBalanceFlag;
            }
        }

        private async Task FetchLogoutUrl()
        {
            var links = await Load.Get().Call<bool, SelvaVan.Core.Models.API.Configuration.Links.Response>(_configurationRepository.FetchLinks);

            // On failure both links keep their previous values, so an empty _logoutLink leaves the
            // logout cell out.
            if (links.IsSuccess)
            {
                _pfmLink = links.Value.PFM;
                _logoutLink = links.Value.REFERFRIEND;
            }
        }
    }
}
