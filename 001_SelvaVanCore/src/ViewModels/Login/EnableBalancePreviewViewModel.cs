using System;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API.Settings;
using SettingsInfo = SelvaVan.Core.Models.API.Settings.SettingsInfo;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Login
{
	/// <summary>
	/// Tags the screen for analytics under the name "Enable Balance Preview" in the "Login" group.
	/// The enable command later sends an event with that same name.
	/// </summary>
	[Analytics("Enable Balance Preview", "Login")]
    public class EnableBalancePreviewViewModel : BaseEnableViewModel
    {
        private readonly ISettings _settings;
        private readonly ISettingsRepository _settingsRepo;
        private string _detailText;
        private AsyncUserCommand _enableUserCommand;
        private AsyncUserCommand _noThanksUserCommand;

        /// <summary>
        /// The title is resolved here, at construction. The header, commands and detail text wait
        /// until Initialize.
        /// </summary>
        public EnableBalancePreviewViewModel(ISettings settings, ISettingsRepository settingsRepo)
        {
            _settings = settings;
            Title = StringServices.LocalizedString("BaseEnableViewModel.EnableBalances.Title");
            _settingsRepo = settingsRepo;
        }

        /// <summary>
        /// Runs the base initialization first, then builds both commands before awaiting the
        /// settings fetch, so the buttons are bound while the fetch is still pending. The fetch
        /// result is not kept by this view model.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Header = StringServices.LocalizedString(LocalizationKey.EnableBalancePreviewViewController_ChkBalanceAccs);
            EnableUserCommand = new AsyncUserCommand(EnableBalances, StringServices.LocalizedString("BaseEnableViewModel.EnableBalances.EnableAction"));
            NoThanksUserCommand = new AsyncUserCommand(Decline, StringServices.LocalizedString("BaseEnableViewModel.EnableBalances.No"));
            DetailText = StringServices.LocalizedString("BaseEnableViewModel.EnableBalances.Detail");
            await Load.Get().Call<bool, SettingsInfo.Response>(_settingsRepo.FetchSettingsInfo, false);
        }

        public override string DetailText
        {
            get
            {
                return _detailText;
            }
            protected set
            {
                // SetProperty stores the new value and raises a change notification, so bound
                // views refresh.
                SetProperty(ref _detailText, value);
            }
        }

        public override AsyncUserCommand EnableUserCommand
        {
            get
            {
                return _enableUserCommand;
            }
            set
            {
                // Replacing the command through SetProperty notifies the bound button to pick up
                // the new instance.
                SetProperty(ref _enableUserCommand, value);
            }
        }

        /// <summary>
        /// Stores the enabled flag in local settings, reports the choice to analytics, then
        /// navigates to the dashboard. The setting is written before navigation starts.
        /// </summary>
        private async Task EnableBalances()
        {
            _settings.AddOrUpdateValue(Constants.Settings.ACCOUNT_BALANCE_PREVIEW_ENABLED, true);
            _analyticsService.SendEvent("Enable Balance Preview", "Enable", null, null);
            await _navigationService.Navigate<DashboardViewModel>();
        }

        public override AsyncUserCommand NoThanksUserCommand
        {
            get
            {
                return _noThanksUserCommand;
            }
            set
            {
                SetProperty(ref _noThanksUserCommand, value);
            }
        }

        /// <summary>
        /// Declining writes only the block setting and leaves the enabled flag unchanged. It sends
        /// no analytics event and then navigates to the same dashboard as enabling.
        /// </summary>
        private async Task Decline()
        {
            _settings.AddOrUpdateValue(Constants.Settings.BLOCK_BALANCE_PREVIEW, false);
            await _navigationService.Navigate<DashboardViewModel>();
        }
    }
}
