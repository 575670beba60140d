/*
 * Reacts to timeout and session-refresh events raised by the timeout service, which the
 * constructor subscribes to, by ending or clearing the session through the logout service and
 * sending presentation hints to the view presenter. Timeout events act only when the current
 * access level is above TokenCacheValid. HandleTimeout, ReturnToLogin and the continuation in
 * ShowTimeoutAndReturnToLogin also force a garbage collection and reset the timeout service's
 * maximum timeout. The hint classes carry no data; their type alone selects the presenter's
 * response.
 */
using System;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.Services
{
    public class TimeoutListenerService : MvxNavigatingObject
    {
        readonly ILogoutService _logoutService;
        readonly ISessionRepository _sessionRepository;
        readonly ITimeoutService _timeoutService;
        readonly IMvxNavigationService _navigationService;

        bool? _isSigningOff;
        /// <summary>
        /// A null backing field reads as false; SetProperty raises the change notification.
        /// </summary>
        public bool? IsSigningOff
        {
            get { return _isSigningOff ?? false; }
            set { SetProperty(ref _isSigningOff, value); }
        }

        public TimeoutListenerService(ITimeoutService timeoutService, ILogoutService logoutService, ISessionRepository sessionRepository, IMvxNavigationService navigationService)
        {
            _logoutService = logoutService;

            // The timeout service's events hold references to this instance, keeping it alive as
            // long as that service lives.
            timeoutService.TimeoutAction += TimeoutOccured;
            timeoutService.RefreshingSessionAction += ShowRefreshSessionMessage;
            _timeoutService = timeoutService;
            _navigationService = navigationService;

            _sessionRepository = sessionRepository;
        }

        #region Logout

        public void TimeoutOccured()
        {
            // Sessions at or below TokenCacheValid are left alone.
            if (_sessionRepository.CurrentAccessLevel > AccessLevel.TokenCacheValid)
            {
                HandleTimeout();
            }
        }

        public void HandleTimeout()
        {
            _logoutService.Timeout();

            ChangePresentation(new BackgroundedPresentationHint());

            System.GC.Collect();

            _timeoutService.ResetMaxTimeout();
        }

        public void ReturnToLogin()
        {
            _logoutService.ClearAndPrepareForLogin();

            ChangePresentation(new BackgroundedPresentationHint());

            System.GC.Collect();

            _timeoutService.ResetMaxTimeout();
        }

        public void ReturnToLoginAndShowTimeOut()
        {
            _navigationService.Navigate<SessionTimedOutViewModel>();
            // The login reset runs on a continuation roughly 10 ms later, without awaiting the
            // navigation task.
            Task.Delay(10).ContinueWith(task => ReturnToLogin());
        }

        public void ShowTimeoutAndReturnToLogin()
        {
            // The navigation replaces the stack on a pool thread; the continuation runs once that
            // task ends, even if it faulted, then times out before clearing for login.
            Task.Run(async () =>
            {
                await _navigationService.Navigate<SessionTimedOutViewModel>(new Presentation
                {
                    NavigationStack = Presentation.NavigationStackValue.Replace
                });
            }).ContinueWith((Task task) =>
            {
                _logoutService.Timeout();

                ChangePresentation(new BackgroundedPresentationHint());

                _logoutService.ClearAndPrepareForLogin();

                _timeoutService.ResetMaxTimeout();

                System.GC.Collect();
            });
        }

        public void ShowLogin()
        {
            ChangePresentation(new BackgroundedPresentationHint());
        }

        public void ShowRefreshSessionMessage()
        {
            ChangePresentation(new RefreshingSessionPresentationHint());
        }

        #endregion
    }

    /// <summary>
    /// Empty types: presenters match on the hint's class.
    /// </summary>
    public class TimedOutPresentationHint : MvxPresentationHint
    {
    }

    public class BackgroundedPresentationHint : MvxPresentationHint
    {
    }

    public class LockedOutAuthCodePresentationHint : MvxPresentationHint
    {
    }

    public class RefreshingSessionPresentationHint : MvxPresentationHint
    {
    }
}
