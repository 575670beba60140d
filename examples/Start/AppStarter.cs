// The Android host's part of running SelvaVan on the stand-ins (stubs/Android, stubs/MvvmCross.Droid): what a phone does
// when the launcher icon is tapped, and when the app starts an activity. Shared by the example (Program.cs) and the
// tests (tests/SelvaVan.Tests/AppHarness.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Platform.IoC;
using SelvaVan.Droid;
using SelvaVan.Droid.Activities;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace SelvaVan.Start
{
    /// <summary>
    /// Starts the app as Android does and follows its screens.
    /// <list type="bullet">
    /// <item><see cref="Start"/>: a new process (fresh IoC container and MvvmCross setup singleton) on a fresh device, or
    /// with <c>keepDevice</c> the same device (its settings, shared preferences and key store: secure storage survives);
    /// creates <see cref="AldevoApplication"/>, launches <see cref="SplashActivity"/> from the launcher intent (its
    /// <c>Setup</c> runs, then after about 1 s <c>AppStart</c>) and returns the first screen's view model (null while an
    /// alert raised by the first screen's Initialize waits for an answer: see <see cref="Answer"/>).</item>
    /// <item><see cref="Settle"/> / <see cref="WaitFor"/>: the host's part of every step: starts the activities the app
    /// asked for (a ClearTask intent first finishes the others) and waits, polling, until nothing new happens or a
    /// condition holds.</item>
    /// <item><see cref="Screen"/> (the view model on screen: the latest one shown whose activity is not finished),
    /// <see cref="Previous"/> (the one shown before it), <see cref="Screens"/> (all shown, in order). Fed by the
    /// presenter's RequestShown, raised once a view is really up (its activity created, its fragment attached to its
    /// container), closed when its activity finishes or its fragment is destroyed.</item>
    /// <item><see cref="Stop"/>: the process ends and the device is put away.</item>
    /// <item><see cref="Alerts"/> (every alert dialog shown, e.g. by the app's AlertService) and <see cref="Answer"/>
    /// (taps a button of the latest open one).</item>
    /// </list>
    /// </summary>
    public static class AppStarter
    {
        /// <summary>How long <see cref="WaitFor"/>, <see cref="Settle"/> and <see cref="Answer"/> wait at most.</summary>
        public static TimeSpan Timeout = TimeSpan.FromSeconds(15);

        static readonly object Lock = new object();
        static readonly List<IMvxViewModel> _screens = new List<IMvxViewModel>();
        static readonly HashSet<IMvxViewModel> _closed = new HashSet<IMvxViewModel>();
        static int _handledIntents;

        public static IMvxViewModel Start(bool keepDevice = false, Action prepareDevice = null)
        {
            EndProcess();
            if (!keepDevice || Cheesebaron.MvxPlugins.Settings.PluginLoader.Device == null)
            {
                HostDevice.Wipe();
                Cheesebaron.MvxPlugins.Settings.PluginLoader.Device = new Cheesebaron.MvxPlugins.Settings.Settings();
            }
            prepareDevice?.Invoke();
            lock (Lock) { _screens.Clear(); _closed.Clear(); _handledIntents = 0; }
            MvxSimpleIoCContainer.Initialize();
            MvxAndroidViewPresenter.RequestShown += OnRequestShown;
            MvxAndroidViewPresenter.ViewClosed += OnViewClosed;
            ActivityHost.ActivityFinished += OnActivityFinished;

            ActivityHost.CreateApplication<AldevoApplication>();
            var launcher = new Intent(Intent.ActionMain);
            launcher.Categories.Add(Intent.CategoryLauncher);
            ActivityHost.Launch<SplashActivity>(launcher);
            WaitFor(() => Screen != null || Alerts.Any(a => a.IsShowing), "a first screen or alert");
            return Settle();
        }

        /// <summary>The app's process ends and the device is put away (the host stand-ins are as before the first start).</summary>
        public static void Stop()
        {
            EndProcess();
            HostDevice.Wipe();
            Cheesebaron.MvxPlugins.Settings.PluginLoader.Device = null;
            MvxSimpleIoCContainer.Clear();
        }

        static void EndProcess()
        {
            // The session timer is a static Timer that ends with the process on a phone.
            if (MvvmCross.Platform.Mvx.TryResolve<SelvaVan.Core.Services.ITimeoutService>(out var timer))
                timer.StopTimer();
            MvxAndroidViewPresenter.RequestShown -= OnRequestShown;
            MvxAndroidViewPresenter.ViewClosed -= OnViewClosed;
            ActivityHost.ActivityFinished -= OnActivityFinished;
            ActivityHost.EndProcess();
            MvxAndroidSetupSingleton.Reset();
        }

        public static IReadOnlyList<IMvxViewModel> Screens { get { lock (Lock) return _screens.ToArray(); } }

        public static IMvxViewModel Screen
        {
            get { lock (Lock) return _screens.LastOrDefault(s => !_closed.Contains(s)); }
        }

        public static IMvxViewModel Previous
        {
            get
            {
                lock (Lock)
                {
                    var index = _screens.FindLastIndex(s => !_closed.Contains(s));
                    return index > 0 ? _screens[index - 1] : null;
                }
            }
        }

        public static IReadOnlyList<AlertDialog> Alerts
        {
            get { lock (HostDevice.ShownDialogs) return HostDevice.ShownDialogs.OfType<AlertDialog>().ToArray(); }
        }

        /// <summary>Waits for an open alert, taps its button (positive by default: "OK"), settles and returns the alert.</summary>
        public static AlertDialog Answer(int button = Android.App.AlertDialog.ButtonPositive)
        {
            AlertDialog open = null;
            WaitFor(() => (open = Alerts.LastOrDefault(a => a.IsShowing)) != null, "an open alert");
            open.Click(button);
            Settle();
            return open;
        }

        /// <summary>Does the host's part until nothing new has happened for <paramref name="quietMilliseconds"/>; returns the screen.</summary>
        public static IMvxViewModel Settle(int quietMilliseconds = 200)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            var mark = Mark();
            var quietSince = clock.Elapsed;
            while (clock.Elapsed < Timeout)
            {
                StartRequestedActivities();
                var now = Mark();
                if (now != mark) { mark = now; quietSince = clock.Elapsed; }
                else if ((clock.Elapsed - quietSince).TotalMilliseconds >= quietMilliseconds) break;
                Thread.Sleep(10);
            }
            return Screen;
        }

        /// <summary>Does the host's part until <paramref name="condition"/> holds (else throws TimeoutException naming what is on screen), then settles.</summary>
        public static void WaitFor(Func<bool> condition, string what = "the condition")
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                StartRequestedActivities();
                if (condition()) break;
                if (clock.Elapsed > Timeout)
                    throw new TimeoutException($"Waited {Timeout.TotalSeconds} s for {what}; on screen: {Screen?.GetType().Name ?? "nothing"}"
                        + string.Concat(Alerts.Where(a => a.IsShowing).Select(a => $"; alert \"{a.Title}\": {a.Message}")));
                Thread.Sleep(10);
            }
            Settle();
        }

        /// <summary>Waits until a <typeparamref name="TViewModel"/> is on screen and returns it.</summary>
        public static TViewModel WaitFor<TViewModel>() where TViewModel : class, IMvxViewModel
        {
            TViewModel shown = null;
            WaitFor(() => (shown = Screen as TViewModel) != null, typeof(TViewModel).Name);
            return shown;
        }

        static (int, int, int, int) Mark()
        {
            int screens, closed, intents, dialogs;
            lock (Lock) { screens = _screens.Count; closed = _closed.Count; }
            lock (HostDevice.StartedActivities) intents = HostDevice.StartedActivities.Count;
            lock (HostDevice.ShownDialogs) dialogs = HostDevice.ShownDialogs.Count;
            return (screens, closed, intents, dialogs);
        }

        /// <summary>Starts, in order, the activities the app asked for since the last call (other intents: a browser, the dialer, are left).</summary>
        static void StartRequestedActivities()
        {
            while (true)
            {
                Intent intent;
                lock (HostDevice.StartedActivities)
                {
                    if (_handledIntents >= HostDevice.StartedActivities.Count) return;
                    intent = HostDevice.StartedActivities[_handledIntents++];
                }
                if (ActivityHost.ResolveActivityType(intent.Component) == null) continue;
                if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
                    foreach (var other in ActivityHost.Activities) if (!other.IsFinishing) other.Finish();
                ActivityHost.StartFromIntent(intent);
            }
        }

        static void OnRequestShown(object sender, MvxViewModelRequest request)
        {
            if (request is MvxViewModelInstanceRequest instance && instance.ViewModelInstance != null) Shown(instance.ViewModelInstance);
        }

        static void Shown(IMvxViewModel viewModel)
        {
            lock (Lock)
            {
                if (_screens.Contains(viewModel) && !_closed.Remove(viewModel)) return;
                _screens.Remove(viewModel);
                _screens.Add(viewModel);
            }
        }

        static void OnActivityFinished(Activity activity)
        {
            if (activity is IMvxView view && view.ViewModel != null) lock (Lock) _closed.Add(view.ViewModel);
        }

        static void OnViewClosed(object sender, IMvxViewModel viewModel)
        {
            lock (Lock) _closed.Add(viewModel);
        }
    }
}
