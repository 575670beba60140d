/*
 * Confirms a logout through a dialog with a confirm action and a cancel action. The confirm path
 * awaits the logout service, closes the dialog and then shows the login view. The cancel path runs
 * the base dismissal. Each path sets IsDismissing first, so bound views can tell which exit was
 * taken. Each path sends its own analytics event at the end.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class LogoutDialogViewModel : DialogViewModel, ILoadableViewModel
    {
        #region Message

        /// <summary>
        /// Messenger payload that carries nothing but its sender.
        /// </summary>
        public sealed class LogOutMessage : MvxMessage
        {
            public LogOutMessage(object sender) : base(sender)
            {
            }
        }

        #endregion

        #region Fields

        protected readonly IMvxMessenger _messengerService;
        private readonly ILogoutService _logoutService;
        private bool _isLoading;
        /// <summary>
        /// Holds false after the confirm path starts and true after the cancel path starts.
        /// </summary>
        private bool _isDismissing;

        #endregion

        #region Properties

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        public bool IsDismissing
        {
            get
            {
                return _isDismissing;
            }

            set
            {
                SetProperty(ref _isDismissing, value);
            }
        }

        #endregion

        #region Constructor

        public LogoutDialogViewModel(ILogoutService logoutService)
        {
            _messengerService = Mvx.Resolve<IMvxMessenger>();
            // The confirm button runs DoLogout through this async command, and its title is set a
            // few lines below.
            ActionCommand = new AsyncUserCommand(DoLogout);

            // Confirm Logout Text
            AlertImage = Image.ic_error_large;
            AlertTitle = StringServices.LocalizedString("Logout.AlertTitle");
            Description = StringServices.LocalizedString(Constants.LocalStrings.LogoutDescription);
            ActionCommand.Title = StringServices.LocalizedString(Constants.LocalStrings.Logout);
            DismissCommand.Title = StringServices.LocalizedString(Constants.LocalStrings.Cancel);

            _logoutService = logoutService;
        }

        #endregion

        #region Commands

        public async Task DoLogout()
        {
            // Cleared first, so bindings see a logout and not a cancel while the awaits run.
            IsDismissing = false;

            // The session is ended before the dialog closes, and the login view is shown only
            // after both finish.
            await _logoutService.Logout();
            await _navigationService.Close(this);
            // Replace is passed as the stack value, so the login view takes the place of the
            // current navigation stack.
            await NavigateTo<LoginViewModel>(new Presentation() { NavigationStack = Presentation.NavigationStackValue.Replace });
            // Sent last, so if any earlier await throws, no logout event is recorded.
            _analyticsService.SendEvent("User", "LogoutRequest", "LogoutRequest");
        }

        #endregion

        #region Protected Methods

        public override async Task DismissViewModel()
        {
            // Set before the base dismissal runs.
            IsDismissing = true;

            await base.DismissViewModel();
            _analyticsService.SendEvent("User", "CancelLogout", "CancelLogoutButton");
        }

        #endregion
    }
}
