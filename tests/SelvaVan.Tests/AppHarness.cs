// The shared harness of the tests that run the app (read this before writing one).
//
// - BankServerFixture: the stand-in bank server (stubs/BankServer) started once, in this process, on a free loopback port;
//   SELVAVAN_API_ROOT is set before anything reads URLs.Env, so the app's Refit clients go to it.
// - BankServerCollection ("Bank server"): the one xunit collection, without parallelization, for every test that starts
//   the app, resets the IoC container or calls the server. Put [Collection(BankServerCollection.Name)] on the class.
// - AppTest: a base class for such a test class. Every test starts the app exactly as the example does
//   (examples/Start/AppStarter.cs: new process, SplashActivity, Setup, AppStart) and the app is stopped after the test.
//     StartApp(keepDevice, prepareDevice)  a start on a fresh device; keepDevice: true keeps the device of the last start
//                                          (settings, secure storage), e.g. to see the next start offer PIN login;
//                                          prepareDevice runs on the (wiped) device before the launch (HostDevice.*)
//     Screen / Previous / Screens          the view model on screen, the one shown before it, all shown in order
//     WaitFor<TViewModel>()                polls (doing the host's part: starting requested activities) until a
//                                          TViewModel is on screen, then returns it; WaitFor(condition) likewise
//     Settle()                             polls until nothing new has happened for a moment; returns Screen
//     Alerts / Answer(button)              alert dialogs shown (Title, Message, IsShowing); Answer taps a button of the
//                                          latest open one (positive: OK by default)
//     Settings / SecureStorage             the app's ISettings and ISecureStorageService (the device's)
//     Opened<TActivity>() / Showing(vm)     the open activity on top is a TActivity / an open activity shows vm
//     ClosedBackTo<TActivity>(vm)           waits until vm's screen closed and a TActivity is back on top
//     Shown<T>() / Run(command[, row])      the latest shown T (also one inside a container, which is never on top);
//                                          a screen's command run as its button or row would (it must be enabled,
//                                          shown and able to run)
//     SignInToDashboard() / DashboardTab<T>()  jdoe signed in through the screens (password, one-time code, e-sign
//                                          "not now", no quick login) up to the dashboard; a tab's view model
//   Drive a screen as its view would: set the view model's bound properties, execute its commands, then WaitFor the next.
//   Waits end after AppStarter.Timeout (15 s) with a TimeoutException naming the screen and open alerts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using Microsoft.AspNetCore.Builder;
using Android.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using SelvaVan.BankServer;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Start;
using Xunit;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace SelvaVan.Tests
{
    /// <summary>
    /// The stand-in server in this process on a free loopback port. SELVAVAN_API_ROOT is set before anything
    /// reads URLs.Env (a static readonly field), so the core's clients go to it.
    /// </summary>
    public sealed class BankServerFixture : IAsyncLifetime
    {
        public WebApplication Server;

        public async Task InitializeAsync()
        {
            Server = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await Server.StartAsync();
            Environment.SetEnvironmentVariable("SELVAVAN_API_ROOT", Server.Urls.First().TrimEnd('/') + Program.Root);
        }

        public async Task DisposeAsync()
        {
            await Server.StopAsync();
            await Server.DisposeAsync();
        }
    }

    /// <summary>Tests that start the app, reset the IoC container or call the server run one at a time, after the others.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class BankServerCollection : ICollectionFixture<BankServerFixture>
    {
        public const string Name = "Bank server";
    }

    /// <summary>A test class that runs the app (see the header); mark the class [Collection(BankServerCollection.Name)].</summary>
    public abstract class AppTest : IDisposable
    {
        protected AppTest(BankServerFixture server) { Server = server; }

        protected BankServerFixture Server { get; }

        protected IMvxViewModel StartApp(bool keepDevice = false, Action prepareDevice = null) => AppStarter.Start(keepDevice, prepareDevice);
        protected IMvxViewModel Screen => AppStarter.Screen;
        protected IMvxViewModel Previous => AppStarter.Previous;
        protected IReadOnlyList<IMvxViewModel> Screens => AppStarter.Screens;
        protected TViewModel WaitFor<TViewModel>() where TViewModel : class, IMvxViewModel => AppStarter.WaitFor<TViewModel>();
        protected void WaitFor(Func<bool> condition, string what = "the condition") => AppStarter.WaitFor(condition, what);
        protected IMvxViewModel Settle() => AppStarter.Settle();
        protected IReadOnlyList<AlertDialog> Alerts => AppStarter.Alerts;
        protected AlertDialog Answer(int button = Android.App.AlertDialog.ButtonPositive) => AppStarter.Answer(button);
        protected ISettings Settings => Mvx.Resolve<ISettings>();
        protected ISecureStorageService SecureStorage => Mvx.Resolve<ISecureStorageService>();

        protected T Shown<T>() where T : class => Screens.OfType<T>().LastOrDefault();

        /// <summary>A <typeparamref name="TActivity"/> is the open activity on top: its screen really opened.</summary>
        protected static void Opened<TActivity>() where TActivity : Activity =>
            Assert.IsType<TActivity>(ActivityHost.Activities.Last(a => !a.IsFinishing));

        /// <summary>An open activity shows <paramref name="viewModel"/>.</summary>
        protected static bool Showing(object viewModel) => ActivityHost.Activities.Any(a => !a.IsFinishing && (a as IMvxView)?.ViewModel == viewModel);

        /// <summary>Waits until <paramref name="screen"/> has closed (a success screen closes itself after its delay) and a <typeparamref name="TActivity"/> is back on top.</summary>
        protected void ClosedBackTo<TActivity>(object screen) where TActivity : Activity =>
            WaitFor(() => !Showing(screen) && ActivityHost.Activities.LastOrDefault(a => !a.IsFinishing) is TActivity, typeof(TActivity).Name + " back on top");

        protected static void Run(UserCommand command)
        {
            Assert.True(command.Enabled && !command.Hidden, (command.Title ?? "command") + " is disabled or hidden");
            Run(command.Action);
        }

        /// <summary>A tap on a list row, a cell or a link bound to <paramref name="command"/> (it must be able to run).</summary>
        protected static void Run(System.Windows.Input.ICommand command, object parameter = null)
        {
            Assert.True(command.CanExecute(parameter), "the command can't run");
            command.Execute(parameter);
        }

        /// <summary>
        /// A start, then the seeded member jdoe signed in through the screens: password, the one-time code, e-sign
        /// "not now" (so it stays due for every test), "no thanks" to quick login and balance preview.
        /// </summary>
        protected DashboardViewModel SignInToDashboard(Action prepareDevice = null)
        {
            StartApp(prepareDevice: prepareDevice);
            var login = WaitFor<LoginViewModel>();
            login.Username = "jdoe";
            login.Password = "Passw0rd!";
            Run(login.LoginUserCommand);
            Run(WaitFor<AuthenticationCodeViewModel>().ValidateCodeCommand, "123456");
            WaitFor(() => Screen is ESignViewModel || Screen is BaseEnableViewModel, "e-sign or quick login");
            if (Screen is ESignViewModel esign) Run(esign.NotNowUserCommand);
            while (Settle() is BaseEnableViewModel enable) Run(enable.NoThanksUserCommand);
            WaitFor(() => Shown<DashboardViewModel>() != null, "the dashboard");
            return Shown<DashboardViewModel>();
        }

        /// <summary>The view model of the dashboard tab <typeparamref name="T"/> (the pager holds every tab's fragment).</summary>
        protected T DashboardTab<T>() where T : class, IMvxViewModel
        {
            DashboardActivity dashboard = null;
            WaitFor(() => (dashboard = ActivityHost.Activities.OfType<DashboardActivity>().LastOrDefault(a => !a.IsFinishing)) != null, "the dashboard");
            return (T)((IMvxView)dashboard.SupportFragmentManager.FindFragmentByTag(typeof(T).FullName)).ViewModel;
        }

        public virtual void Dispose() => AppStarter.Stop();
    }
}
