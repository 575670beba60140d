using System;
using System.Runtime;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Login;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    /// <summary>
    /// App update dialog that is shown when a user opens the application
    /// </summary>
    public class AppUpdateDialogViewModel : DialogViewModel, ILoadableViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<AppUpdateConfigInfo>
    {
        readonly ILogoutService _logoutService;
        readonly IAppUpdateService _appUpdateService;
        readonly ISettings _settings;

        /// <summary>
        /// The is loading
        /// </summary>
        bool isLoading;
        public bool IsLoading
        {
            get => isLoading;
            set => SetProperty(ref isLoading, value);
        }

        /// <summary>
        /// The is dismissing
        /// </summary>
        bool isDismissing;
        public bool IsDismissing
        {
            get => isDismissing;
            set => SetProperty(ref isDismissing, value);
        }

        /// <summary>
        /// Update text to show to the user
        /// </summary>
        string updateText;
        public string UpdateText
        {
            get => updateText;
            set => SetProperty(ref updateText, value);
        }

        /// <summary>
        /// Indicates if an app update is available
        /// </summary>
        bool isUpdateAvailable;
        public bool IsUpdateAvailable
        {
            get => isUpdateAvailable;
            set => SetProperty(ref isUpdateAvailable, value);
        }

        /// <summary>
        /// Indicates if the update is required to use the application
        /// </summary>
        bool isForcedUpdate;
        public bool IsForcedUpdate
        {
            get => isForcedUpdate;
            set => SetProperty(ref isForcedUpdate, value);
        }

        /// <summary>
        /// Url that is used to launch the update site for your device
        /// </summary>
        string appStoreUrl;
        public string AppStoreUrl
        {
            get => appStoreUrl;
            set => SetProperty(ref appStoreUrl, value);
        }
        /// <summary>
        /// The version of this app that is available in the app store
        /// </summary>
        string latestVersion;
        public string LatestVersion
        {
            get => latestVersion;
            set => SetProperty(ref latestVersion, value);
        }

        /// <summary>
        /// The messenger service.
        /// </summary>
        protected readonly MvvmCross.Plugins.Messenger.IMvxMessenger _messengerService = Mvx.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>();

        public AppUpdateDialogViewModel(ILogoutService logoutService, IAppUpdateService appUpdateService,ISettings settings)
        {
            _logoutService = logoutService;
            _appUpdateService = appUpdateService;
            _settings = settings;
        }

        /// <summary>
        /// Copies the navigation parameter into bindable properties. Initialize reads
        /// IsForcedUpdate and UpdateText, so this must run before it. A null parameter throws here.
        /// </summary>
        public void Prepare(AppUpdateConfigInfo parameter)
        {
            UpdateText = parameter.UpdateText;
            IsUpdateAvailable = parameter.IsUpdateAvailable;
            AppStoreUrl = parameter.AppStoreUrl;
            IsForcedUpdate = parameter.IsForcedUpdate;
            LatestVersion = parameter.LatestVersion;
        }

        /// <summary>
        /// Initialize this view model instance.
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        public override async Task Initialize()
        {
            await base.Initialize();

            // The command is built only after base.Initialize completes, so the Title set next
            // lands on this instance.
            ActionCommand = new AsyncUserCommand(DoAppUpdate, null, true, false);

            AlertTitle = UpdateText;

            ActionCommand.Title = StringServices.LocalizedString("AppUpdate_OptionUpdateApp");

            // In a forced update the dismiss button becomes a logout action, because
            // DismissViewModel signs the user off in that case.
            if (IsForcedUpdate)
                DismissCommand.Title = StringServices.LocalizedString(Constants.LocalStrings.Logout);
            else
                DismissCommand.Title = StringServices.LocalizedString("AppUpdate_OptionRemindMeLater");

            Description = StringServices.LocalizedString("AppUpdate_OptionextDescription");

            AlertImage = Image.AppUpdate_Icon;
        }

        /// <summary>
        /// Actions to perfer when performing an app update
        /// </summary>
        public async Task DoAppUpdate()
        {
            // The store page opens before the forced check, so both update paths launch it.
            _appUpdateService.LaunchAppUpdateSite(AppStoreUrl);
            // In a forced update the dialog stays open, so the user can only update or sign out.
            if (IsForcedUpdate)
                return;

            // For an optional update the flag is stored as false before closing, the same value a
            // plain dismiss stores.
            _settings.AddOrUpdateValue("IgnoreAppUpdate", false);
            await _navigationService.Close(this);
        }

        /// <summary>
        /// Perform a logout and return to the login screen
        /// </summary>
        public async Task DoSignOff()
        {
            // This is set before the logout call, so the view can reflect the dismissal while
            // SignOff is pending.
            IsDismissing = true;
            await _logoutService.SignOff();

            // The dialog closes before IsSigningOff is set and the navigation to login runs.
            await _navigationService.Close(this);

            var timeout = Mvx.Resolve<Services.TimeoutListenerService>();
            timeout.IsSigningOff = true;

            // Clearing the navigation stack stops back navigation from returning to signed-in
            // screens.
            await NavigateTo<LoginViewModel>(new Presentation { NavigationStack = Presentation.NavigationStackValue.Replace });
        }

        /// <summary>
        /// Dismisses the view model instance.
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        public override async Task DismissViewModel()
        {
            // The flag is raised before base.DismissViewModel, so it is already set while the base
            // dismissal runs.
            IsDismissing = true;
            await base.DismissViewModel();

            // A forced update stores true and then signs the user out. An optional one stores
            // false and only dismisses.
            if (IsForcedUpdate)
            {
                _settings.AddOrUpdateValue("IgnoreAppUpdate", true);
                await DoSignOff();
            }
            else
            {
                _settings.AddOrUpdateValue("IgnoreAppUpdate", false);
            }
        }

    }
}
