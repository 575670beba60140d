/*
 * Builds nested row view models for a swipeable strip of action cells and for the account list
 * header. It also runs startup prompts: three configuration requests start together, the app
 * config result goes to an update check, and e-sign prompts and consents are fetched only when the
 * public configuration and e-sign info allow it. NicknameChanged renames the matching account in
 * the list when a nickname message arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Configuration.Configuration;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        /// <summary>
        /// A row holding the tappable cells of a swipe area. Every constructor ends in the one that
        /// takes an ObservableCollection.
        /// </summary>
        public class SwipableAreaViewModel : RowViewModel
        {
            private ObservableCollection<SwipeViewModel> _cells;
            public class SwipeViewModel : MvxViewModel
            {
                Image _image;
                public Image Image
                {
                    get { return _image; }
                    set { SetProperty(ref _image, value); }
                }
                string _title;
                public string Title
                {
                    get { return _title; }
                    set { SetProperty(ref _title, value); }
                }
                /// <summary>
                /// Computed from HideArrowIcon on each read instead of being stored, so the two
                /// values always disagree.
                /// </summary>
                public bool ShowArrowIcon
                {
                    get { return HideArrowIcon == false; }
                }
                bool _hideArrowIcon;
                public bool HideArrowIcon
                {
                    get { return _hideArrowIcon; }
                    set { SetProperty(ref _hideArrowIcon, value); }
                }
                public SwipeViewModel(Image image, string title, Action selectedAction, bool hideArrowIcon = false)
                {
                    Image = image;
                    HideArrowIcon = hideArrowIcon;
                    // Wraps the caller's action so the view can bind to it as a command.
                    SelectedCommand = new MvxCommand(selectedAction);
                    Title = title;
                }
                ICommand _selectedCommand;
                public ICommand SelectedCommand
                {
                    get { return _selectedCommand; }
                    set { SetProperty(ref _selectedCommand, value); }
                }
            }
            public SwipableAreaViewModel() : this(new ObservableCollection<SwipeViewModel>())
            {
            }
            /// <summary>
            /// Copies the items into a new ObservableCollection, so later changes to the caller's
            /// list do not appear in Cells.
            /// </summary>
            public SwipableAreaViewModel(IList<SwipeViewModel> items) : this(new ObservableCollection<SwipeViewModel>(items))
            {
            }
            public SwipableAreaViewModel(ObservableCollection<SwipeViewModel> items) : base(false, true)
            {
                Cells = items;
            }
            /// <summary>
            /// Each read returns a new command. It runs the tapped cell's own SelectedCommand and
            /// passes this area as the parameter.
            /// </summary>
            public ICommand CellSelectedCommand
            {
                get
                {
                    return new MvxCommand<SwipeViewModel>(vm =>
                    {
                        vm.SelectedCommand.Execute(this);
                    });
                }
            }
            public ObservableCollection<SwipeViewModel> Cells
            {
                get { return _cells; }
                set { SetProperty(ref _cells, value); }
            }
        }
        public class AccountListHeaderViewModel : AccountHeaderViewModel
        {
            /// <summary>
            /// Formats the heading as US English currency before handing it to the base class. For
            /// example, 1234.5 becomes "$1,234.50".
            /// </summary>
            public AccountListHeaderViewModel(string title, decimal heading, string headingDescription, string subheading) : base(title, heading.ToString("C", Culture.USEnglish), headingDescription, subheading, "", AccountState.Key)
            {
            }
        }
        async void RetrieveConfigurationsAndUpdatePrompt()
        {
            // All three requests start before the first await, so they run at the same time
            // instead of one after another.
            var appConfigTask = AppConfigService.GetAppConfig();
            var publicConfigTask = PublicConfigurationService.GetPublicConfiguration();
            var eSignInfoTask = ServicingService.GetESignInfo();

            var appConfigResult = await appConfigTask;
            CheckForAppUpdate(appConfigResult);

            var publicConfigResult = await publicConfigTask;
            // E-sign work runs only when the public configuration loaded and IsDeluxEnabled is
            // false.
            if (publicConfigResult.Succeeded && !publicConfigurationService.ApplicationConfiguration.IsDeluxEnabled)
            {
                // The e-sign result is awaited only on this branch. Otherwise its task is left
                // unobserved.
                var eSignInfoResult = await eSignInfoTask;
                // Prompts are requested before consents, each awaited in turn.
                if (eSignInfoResult.Succeeded && eSignInfoResult.Value.TryRetrieveESignInfo)
                {
                    await servicingService.AttemptRetrieveESignPrompts();
                    await Gisd.AttemptRetrieveGisdConsents();
                }
            }
        }
        async Task CheckForAppUpdate(Result<AppUpdateConfigResponse> va)
        {
            // A failed config request shows no dialog.
            if (!va.Succeeded)
            {
                return;
            }
            var choice = await navigationService.Navigate<AppUpdateDialogViewModel, StringResult>(new AppUpdateDialogViewModel(va.Value.UpgradeRequired,
                                                                                va.Value.UpdateURI));
            // Only "openAppStore" opens the store. Any other choice sends the push notification
            // check, unless the upgrade is required.
            switch (choice.Value)
            {
                case "openAppStore":
                    Device.OpenAppStore();
                    break;
                default:
                    if (!va.Value.UpgradeRequired)
                    {
                        messageService.Send(new VerifyPushNotificationsMessage());
                    }
                    break;
            }
        }
        public void NicknameChanged(NicknameUpdatedMessage message)
        {
            // Looks only at AccountViewModel entries with the message's id. SingleOrDefault gives
            // null when none match and throws when more than one share the id.
            var account =
                Accounts.Where(x => x is AccountViewModel)
                        .Cast<AccountViewModel>()
                        .Where(x => x.Id == message.AccountId)
                        .SingleOrDefault();
            // A message for an account not in the list changes nothing.
            if (account != null)
            {
                account.AccountName = message.NewNickname;
            }
        }
    }
}
