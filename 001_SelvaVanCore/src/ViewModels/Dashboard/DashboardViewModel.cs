using System;
using System.Collections.Generic;
using SelvaVan.Core.Constants;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard
{
    /// <summary>
    /// Container of the dashboard tabs. The views build one page per TabPages entry, in its
    /// enumeration order (accounts, transfers, bill pay, deposit, settings), titled by the value.
    /// </summary>
    public class DashboardViewModel : DashboardLandingViewModel, IBaseTabViewModel
    {
        public static readonly IDictionary<Type, string> TabPages = new Dictionary<Type, string>
        {
            [typeof(AccountsViewModel)] = AccountsViewModel.Title,
            [typeof(TransferLandingViewModel)] = TransferLandingViewModel.Title,
            [typeof(BillPayLandingViewModel)] = BillPayLandingViewModel.Title,
            [typeof(DepositLandingViewModel)] = DepositLandingViewModel.Title,
            [typeof(SettingsViewModel)] = SettingsViewModel.Title,
        };

        UserCommand _helpButtonAction;

        /// <summary>
        /// Opens help for the HelpKey of the tab shown last.
        /// </summary>
        public UserCommand HelpButtonAction
        {
            get { return _helpButtonAction; }
            set { SetProperty(ref _helpButtonAction, value); }
        }

        public DashboardViewModel(IMvxMessenger messengerService) : base(messengerService)
        {
            HelpButtonAction = new UserCommand(() => ShowHelpCommand.Execute(null));
        }

        /// <summary>
        /// Reports the tab at the given pager position as the screen viewed; positions follow
        /// TabPages.
        /// </summary>
        public void SendAnalyticsInfoForTab(int tabIndex)
        {
            switch (tabIndex)
            {
                case 0:
                    _analyticsService.SendScreenName(AnalyticsKeys.DashboardScreenName, AnalyticsKeys.DashboardGrouping);
                    break;
                case 1:
                    _analyticsService.SendScreenName(AnalyticsKeys.TransferLandingName, AnalyticsKeys.TransferContentGrouping);
                    break;
                case 2:
                    _analyticsService.SendScreenName(AnalyticsKeys.BillPayLandingScreenName, AnalyticsKeys.BillPayContentGrouping);
                    break;
                case 3:
                    _analyticsService.SendScreenName(AnalyticsKeys.DepositLandingScreenName, AnalyticsKeys.DepositContentGrouping);
                    break;
                case 4:
                    _analyticsService.SendScreenName(AnalyticsKeys.SettingsScreenName, AnalyticsKeys.SettingsContentGrouping);
                    break;
            }
        }
    }
}
