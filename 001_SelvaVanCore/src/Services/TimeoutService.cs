/*
 * Tracks user inactivity and logs the user out when the server's session timeout runs out.
 * ResetTimer starts a foreground timer whose ticks go to the main thread into CheckTimeout.
 * CheckTimeout counts one-minute intervals, shows an expiry warning one interval before the limit
 * and raises TimeoutAction at the limit. ResetTimerAfterBackgrounded instead runs HandleCallback,
 * which logs out without a warning. The length is fetched through the configuration client and
 * kept until ResetMaxTimeout clears it; while it is unknown, both paths log out after three
 * intervals. StopTimer ends either timer, zeroes the interval count and releases a pending warning
 * wait.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Services.API.Configuration;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using System.Threading;
using Conditions;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Utilities;
using Refit;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.Services
{
    public class TimeoutService : MvxNavigatingObject, ITimeoutService  {
        readonly IAlertService _alertService;
        readonly ILoginService _loginClient;
        readonly IConfigurationService _configurationClient;
        readonly IBackgroundService _backgroundService;
        readonly IMvxNavigationService _mvxNavigationService;

        /// <summary>
        /// Caps failed fetches of the timeout length in UpdateTimeoutLength; it does not limit
        /// logouts.
        /// </summary>
        const int MAX_LOGOUT_ATTEMPTS = 3;

        // Session timeout length in timer intervals, -1 until it has been retrieved
        int _timeoutLength;

        // How many times retrieving the timeout length has failed
        int _timeoutLengthAttempts;

        // Flag to avoid getting the timeout length from API every time the timer is reset
        int _timeoutLengthSet;

        // Set while the expiry warning is showing or a logout is underway
        int _isLogOutInProgress;

        /// <summary>
        /// Length of one counted interval; the timer ticks more often than this, so ticks inside
        /// one interval are ignored.
        /// </summary>
        TimeSpan _timeSpan;
        TimeSpan _pollTimeSpan;
        /// <summary>
        /// Delay before the first tick of a newly created timer.
        /// </summary>
        TimeSpan _offset;
        /// <summary>
        /// Time the last interval was counted; the foreground and background handlers both compare
        /// against it.
        /// </summary>
        DateTime _lastChecked;
        DateTime? _timeWentToBackground;
        /// <summary>
        /// StopTimer completes this with false, which ends the WhenAny wait in CheckTimeout so a
        /// stopped timer abandons its warning.
        /// </summary>
        TaskCompletionSource<bool> _taskCompletionSource;

        public bool Running { get; private set; }
        public event Action TimeoutAction;
        public event Action RefreshingSessionAction;

        /// <summary>
        /// Static, so every instance shares one timer, and StopTimer on any instance stops it.
        /// </summary>
        static Timer _timer;

        // Timer intervals elapsed since the last reset
        int _logoutAttempts;

        // The server gives the session timeout (SESSIONTIMEOUT) in minutes, so one interval is a
        // minute; the timer polls every second and counts whole intervals.
        public TimeoutService(IAlertService alertService, ILoginService loginClient, IConfigurationService configurationClient,
            IBackgroundService backgroundService, IMvxNavigationService mvxNavigationService) {
            _alertService = alertService;
            _loginClient = loginClient;
            _configurationClient = configurationClient;
            _backgroundService = backgroundService;
            _mvxNavigationService = mvxNavigationService;
            _timeoutLength = -1;
            _timeSpan = TimeSpan.FromMinutes(1);
            _pollTimeSpan = TimeSpan.FromSeconds(1);
            _offset = _pollTimeSpan;
        }

        // foreground timer
        void HandleTimeChanged(object o) {
            // Ticks are dropped until the timeout length has been claimed for fetching, unless the
            // access level is Session.
            if (Volatile.Read(ref _timeoutLengthSet) == 0 && Mvx.Resolve<ISessionRepository>().CurrentAccessLevel != AccessLevel.Session) return;

            // Ticks arrive on a thread-pool thread; CheckTimeout shows alerts and navigates, so it
            // is queued on the main thread.
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(CheckTimeout, true);
        }
        public Task<Models.API.Configuration.Configuration.Response> GetTimeoutLength(CancellationToken token) {

            return _configurationClient.GetTimeoutLength(token);
        }
        public void ResetTimer() {
            // While the warning is up, user activity must not restart the countdown; only the
            // warning's own outcome may.
            if (Volatile.Read(ref _isLogOutInProgress) == 1) return;
            var inBackground = _backgroundService.IsBackgrounded();
            if (inBackground) return;

            if (Volatile.Read(ref _timeoutLengthSet) != 1) {
                var accessLevel = Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;
                // With no fetched length yet, a fetch is handed to RunConcurrent rather than
                // awaited, so the timer restarts at once and the three-interval default covers the
                // gap.
                if (accessLevel != AccessLevel.Session && accessLevel != AccessLevel.None) {
                    UpdateTimeoutLength().RunConcurrent();
                }
            }

            // Zeroing the count restarts the countdown from the full length, e.g. 15 intervals
            // again for a 15-minute session.
            Interlocked.Exchange(ref _logoutAttempts, 0);
            
            DispatchTimeChanged(HandleTimeChanged);
        }

        void DispatchTimeChanged(TimerCallback timerCallback) {
            // StopTimer disposes any existing timer, zeroes the count and completes the old
            // warning source before the new timer and source replace them.
            StopTimer();
            Running = true;
            if (_timer != null) return;

            _timeWentToBackground = DateTime.Now;
            // First tick after _offset (one second), then one per _pollTimeSpan.
            _timer = new Timer(timerCallback, null, _offset, _pollTimeSpan);
            _lastChecked = DateTime.Now;
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        // background timer
        void HandleCallback(object o) {
            // Example: ticks every second, so about 60 ticks pass before one interval is counted.
            if (DateTime.Now - _lastChecked < _timeSpan) return;
            _lastChecked = DateTime.Now;
            Interlocked.Increment(ref _logoutAttempts);

            // Proceeds only when the count equals the fetched length, or, with the length still
            // -1, when it reaches 3.
            if (Volatile.Read(ref _logoutAttempts) != Volatile.Read(ref _timeoutLength)) {
                if (_timeoutLength != -1) return;
                if (Volatile.Read(ref _logoutAttempts) != 3) return; // Default logout if the length is not set yet
            }

            var accessLevel = Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;
            // Logout is raised only for a logged-in, non-Session access level with a handler
            // attached; the timer is stopped either way.
            if (accessLevel != AccessLevel.None && accessLevel != AccessLevel.Session && TimeoutAction != null) {
                var inBackground = _backgroundService.IsBackgrounded();
                if (inBackground) {
                    TimeoutAction.Invoke();
                } else {
                    _mvxNavigationService.Navigate<SessionTimedOutViewModel>();
                    // The timed-out screen is shown first, and the handler runs about 500 ms later
                    // on a thread-pool thread.
                    Task.Delay(500).ContinueWith(_ => {
                        TimeoutAction.Invoke();
                    });
                }
            }

            StopTimer();
        }
        async Task UpdateTimeoutLength() {
            if (Mvx.Resolve<ISessionRepository>().CurrentAccessLevel == AccessLevel.None) return;

            // After three failed fetches the counter is reset and this call gives up, so a later
            // call can try again.
            if (_timeoutLengthAttempts == MAX_LOGOUT_ATTEMPTS) {
                _timeoutLengthAttempts = 0;
                return;
            }

            // Claims the fetch atomically, so concurrent callers do not fetch twice; the flag
            // stays 1 until ResetMaxTimeout.
            if (Interlocked.CompareExchange(ref _timeoutLengthSet, 1, 0) == 1) return;

            var sessionTimeoutResult = await Load.Get().Call(GetTimeoutLength);

            // On failure _timeoutLength stays -1, so the timers keep using the three-interval
            // default.
            if (!sessionTimeoutResult.IsSuccess) {
                Interlocked.Increment(ref _timeoutLengthAttempts);
                
                await UpdateTimeoutLength();

                return;
            }

            int timeoutResult = -1;
            // An unparseable value becomes 3 intervals. CompareExchange writes only over -1, so a
            // stored length survives until ResetMaxTimeout.
            if (!int.TryParse(sessionTimeoutResult.Value.SessionTimeout, out timeoutResult))
                Interlocked.CompareExchange(ref _timeoutLength, 3, -1);
            else Interlocked.CompareExchange(ref _timeoutLength, timeoutResult, -1);
            // Shares the length with the background service, including when another caller had
            // already stored it.
            Mvx.Resolve<IBackgroundService>().TimeoutLength = _timeoutLength;
            Interlocked.Exchange(ref _timeoutLengthAttempts, 0);
        }
        public void ResetMaxTimeout() {
            // Makes the next ResetTimer or ResetTimerAfterBackgrounded fetch the length again.
            _timeoutLengthSet = 0;
            _timeoutLength = -1;
        }
        async void CheckTimeout() {
            if (DateTime.Now - _lastChecked < _timeSpan) return;
            _lastChecked = DateTime.Now;
            Interlocked.Increment(ref _logoutAttempts);

            // warn one interval before the session times out
            if (Running && Mvx.Resolve<ISessionRepository>().CurrentAccessLevel != AccessLevel.Session
                && (Volatile.Read(ref _logoutAttempts) == _timeoutLength - 1
                    || (_timeoutLength == -1 && _logoutAttempts == 2))) {

                Interlocked.CompareExchange(ref _isLogOutInProgress, 1, 0);

                Task<bool> alertTask = _alertService.AlertAsync(StringServices.LocalizedString("SessionExpiredTitle"),
                    StringServices.LocalizedString("SessionExpiredMessage"), false);
                var firstTask = await Task.WhenAny(alertTask, _taskCompletionSource.Task);
                // A false result, from the alert or from StopTimer, returns with
                // _isLogOutInProgress still set, so ResetTimer keeps returning early until
                // RefreshSession succeeds or the logout branch runs.
                if (!firstTask.Result) {
                    return;
                }

                // The flag must be cleared before ResetTimer, which otherwise returns without
                // restarting the timer.
                Interlocked.CompareExchange(ref _isLogOutInProgress, 0, 1);
                ResetTimer();

                var result = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert).Call(_loginClient.ContinueSession);
                // A confirmed continuation restarts the count again, measuring from the server's
                // reply rather than from the alert.
                if (result.IsSuccess && result.Value.Response) {
                    ResetTimer();
                }

                return;
            }

            if (_logoutAttempts != _timeoutLength && (_timeoutLength != -1 || _logoutAttempts != 3)) {
                return;
            }

            // Removes a warning that may still be showing before logging out.
            _alertService.DismissAlerts();
            Interlocked.CompareExchange(ref _isLogOutInProgress, 0, 1);

            if (TimeoutAction != null) {
                var inBackground = _backgroundService.IsBackgrounded();
                if (inBackground) {
                    TimeoutAction.Invoke();
                } else if (MvvmCross.Platform.Mvx.Resolve<IPlatformInfoService>().Platform.ToUpper().Equals("IOS")
                    && MvvmCross.Platform.Mvx.CanResolve<TimeoutListenerService>()) {
                    MvvmCross.Platform.Mvx.Resolve<TimeoutListenerService>().ShowTimeoutAndReturnToLogin();
                } else {
                    await _mvxNavigationService.Navigate<SessionTimedOutViewModel>();
                    TimeoutAction.Invoke();
                }
            }

            StopTimer();
        }

        public async Task RefreshSession() {
            var accessLevel = MvvmCross.Platform.Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;
            if (accessLevel == AccessLevel.None || accessLevel == AccessLevel.Session) return;

            var result = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert).Call(_loginClient.ContinueSession);

            if (result.IsError) {
                // A gateway timeout leaves the session untouched; any other error raises
                // RefreshingSessionAction.
                if (result.Exception is ApiException
                    && ((ApiException)result.Exception).StatusCode == HttpStatusCode.GatewayTimeout) {
                    return;
                }

                RefreshingSessionAction.Invoke();
            } else if (result.IsCancelled) {
                // The access level is read again because it may have changed while the call was
                // pending.
                accessLevel = MvvmCross.Platform.Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;
                if (accessLevel != AccessLevel.None && accessLevel != AccessLevel.Session) {
                    RefreshingSessionAction.Invoke();
                }
            } else if (!result.IsSuccess || !result.Value.Response) {
                RefreshingSessionAction.Invoke();
            }
            else if (result.IsSuccess) {
                // Success closes the warning, clears the in-progress flag and restarts the
                // foreground countdown.
                _alertService.DismissAlerts();
                Interlocked.CompareExchange(ref _isLogOutInProgress, 0, 1);
                ResetTimer();
            }
        }
        public void ResetTimerAfterBackgrounded() {
            // A pending warning or logout keeps the current timer and length.
            if (Volatile.Read(ref _isLogOutInProgress) == 1) return;

            ResetMaxTimeout();

            var currentAccessLevel = Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;
            if (currentAccessLevel == AccessLevel.None) {
                StopTimer();
                return;
            }
            if (currentAccessLevel == AccessLevel.Session) return;

            // The background timer starts only after the fetch attempt finishes, so HandleCallback
            // can use the new length when the fetch succeeded.
            UpdateTimeoutLength().ContinueWith(_ => DispatchTimeChanged(HandleCallback));
        }
        public void StopTimer() {
            Running = false;
            Interlocked.Exchange(ref _logoutAttempts, 0);

            if (_timer == null) return;

            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
            _timer?.Dispose();
            _timer = null;
            // Releases any CheckTimeout still waiting on the warning with a false result.
            _taskCompletionSource.TrySetResult(false);
        }
    }
}
