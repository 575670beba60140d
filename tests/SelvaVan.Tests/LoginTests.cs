using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Hardware.Fingerprints;
using Android.Support.V4.Hardware.Fingerprint;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Settings;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>
    /// Log in, quick login and security, session. Members (stubs/BankServer/data.json): jdoe (one-time code
    /// 123456, e-sign due, skipped here so the server keeps it due), jroe (challenge answer Maple), and members no
    /// other test uses: mlock, olock, qlock (locked out here), nomobile (no phone for the code), jesign (agrees to e-sign).
    /// </summary>
    [Collection(BankServerCollection.Name)]
    public class LoginTests : AppTest
    {
        public LoginTests(BankServerFixture server) : base(server) { }

        /// <summary>
        /// The app's process ends after each test; on a phone its session timer (a static Timer) ends with it, so it
        /// is stopped here before the harness clears the container its ticks resolve services from.
        /// </summary>
        public override void Dispose()
        {
            Settle();
            if (Mvx.TryResolve<ITimeoutService>(out var timer))
            {
                SetIntervals(timer, 60000, 1000);
                timer.StopTimer();
            }
            base.Dispose();
        }

        LoginViewModel SignIn(string username, string password)
        {
            var login = WaitFor<LoginViewModel>();
            login.Username = username;
            login.Password = password;
            Run(login.LoginUserCommand);
            Settle();
            return login;
        }

        /// <summary>jroe: password, challenge question, no PIN, no balance preview: the dashboard.</summary>
        DashboardViewModel SignInToDashboard()
        {
            StartApp();
            SignIn("jroe", "Secret#22");
            var question = WaitFor<ChallengeQuestionViewModel>();
            question.UserAnswer = "Maple";
            Run(question.NextUserCommand);
            Run(WaitFor<EnablePINViewModel>().NoThanksUserCommand);
            Run(WaitFor<EnableBalancePreviewViewModel>().NoThanksUserCommand);
            return Dashboard();
        }

        /// <summary>
        /// jroe on a device with a fingerprint sensor and an enrolled print: fingerprint is offered first and answered,
        /// then a PIN is set, no balance preview: the dashboard.
        /// </summary>
        void SignInWithAPin(bool enableFingerprint, string pin)
        {
            StartApp(prepareDevice: () => FingerprintManager.HardwareDetected = FingerprintManager.EnrolledFingerprints = true);
            SignIn("jroe", "Secret#22");
            var question = WaitFor<ChallengeQuestionViewModel>();
            question.UserAnswer = "Maple";
            Run(question.NextUserCommand);
            var offer = WaitFor<EnableFingerprintViewModel>();
            Run(enableFingerprint ? offer.EnableUserCommand : offer.NoThanksUserCommand);
            Run(WaitFor<EnablePINViewModel>().EnableUserCommand);
            WaitFor<CreatePINViewModel>().PIN = pin;
            WaitFor<PINConfirmationViewModel>().PIN = pin;
            Run(WaitFor<EnableBalancePreviewViewModel>().NoThanksUserCommand);
            Dashboard();
        }

        /// <summary>
        /// The next start on the same device. The session timer is a static Timer; the old process's timer dies with
        /// the process on a phone, so it is stopped here before the new process starts.
        /// </summary>
        IMvxViewModel NextStart()
        {
            Mvx.Resolve<ITimeoutService>().StopTimer();
            return StartApp(keepDevice: true);
        }

        /// <summary>The dashboard is on screen behind its first tab (the account list).</summary>
        DashboardViewModel Dashboard()
        {
            WaitFor(() => Screens.OfType<DashboardViewModel>().Any(), "the dashboard");
            return Screens.OfType<DashboardViewModel>().Last();
        }

        /// <summary>The dashboard's settings tab, its rows loaded.</summary>
        SettingsListViewModel SettingsList()
        {
            SettingsListViewModel settings = null;
            WaitFor(() => (settings = Shown<SettingsListViewModel>()) != null && settings.Rows.Count > 0, "the settings list");
            return settings;
        }

        string LastAlert => Alerts.LastOrDefault()?.Message?.ToString();

        /// <summary>jdoe: password, the one-time code, e-sign put off, no PIN, no balance preview: the dashboard.</summary>
        DashboardViewModel SignInWithTheCodeToDashboard()
        {
            var login = Assert.IsType<LoginViewModel>(StartApp());
            login.Username = "jdoe";
            Assert.False(login.LoginUserCommand.Enabled);
            SignIn("jdoe", "Passw0rd!");

            var code = WaitFor<AuthenticationCodeViewModel>();
            Assert.Contains("xxx-xxx-0100", code.Message);
            Run(code.ValidateCodeCommand, "123456");
            var esign = WaitFor<ESignViewModel>();
            Run(esign.NotNowUserCommand);
            // The stand-in device has no fingerprint sensor: the PIN is offered first.
            Run(WaitFor<EnablePINViewModel>().NoThanksUserCommand);
            Run(WaitFor<EnableBalancePreviewViewModel>().NoThanksUserCommand);
            return Dashboard();
        }

        [Fact]
        public void MemberLogsInWithTheOneTimeCodeAndReachesTheDashboard()
        {
            SignInWithTheCodeToDashboard();
            Assert.False(Settings.GetValue<bool>(SettingsKeys.PinEnabled));
        }

        [Fact]
        public void AWrongPasswordIsAlertedAndTheThirdLocksTheMemberOut()
        {
            StartApp();
            var login = SignIn("mlock", "wrong-1");
            Assert.StartsWith("The username or password you entered is incorrect. 2 attempt(s) left", LastAlert);
            SignIn("mlock", "wrong-2");
            SignIn("mlock", "wrong-3");
            Assert.Contains("locked", LastAlert);
            SignIn("mlock", "Lock#Pwd1");
            Assert.Contains("locked", LastAlert);
            Assert.IsType<LoginViewModel>(Screen);

            login.Password = "";
            Assert.False(login.LoginUserCommand.Enabled);
        }

        [Fact]
        public void WrongOneTimeCodesLockOutAndAnUndeliverableCodeShowsTheFailureScreen()
        {
            StartApp();
            SignIn("olock", "Lock#Otp1");
            var code = WaitFor<AuthenticationCodeViewModel>();
            Run(code.ValidateCodeCommand, "000000");
            Settle();
            Assert.StartsWith("The code you entered is incorrect. 2 attempt(s) left", code.ErrorMessage);
            Run(code.ValidateCodeCommand, "000001");
            Settle();
            Run(code.ValidateCodeCommand, "000002");
            var locked = WaitFor<LockedOutAuthCodeViewModel>();
            Assert.Contains("locked", locked.Subtitle);

            Run(locked.GoToLoginCommand);
            SignIn("nomobile", "NoSms#1");
            WaitFor(() => Screens.Any(s => s is AuthCodeFailedSmsEmailViewModel), "the code failure screen");
        }

        [Fact]
        public void WrongChallengeAnswersLockOut()
        {
            StartApp();
            SignIn("qlock", "Lock#Que1");
            var question = WaitFor<ChallengeQuestionViewModel>();
            Assert.Equal("What was your first car?", question.Question);
            for (var i = 0; i < 3; i++)
            {
                question.UserAnswer = "Beetle " + i;
                Run(question.NextUserCommand);
                Settle();
                if (i < 2) Answer();
            }
            var locked = WaitFor<LockedOutAuthCodeViewModel>();
            Assert.Contains("security questions", locked.Subtitle);
        }

        [Fact]
        public void AnAgreedESignIsNotAskedAgain()
        {
            StartApp();
            SignIn("jesign", "Agree#1");
            Run(WaitFor<AuthenticationCodeViewModel>().ValidateCodeCommand, "173205");
            Run(WaitFor<ESignViewModel>().IAgreeUserCommand);
            WaitFor<EnablePINViewModel>();

            StartApp();
            SignIn("jesign", "Agree#1");
            Run(WaitFor<AuthenticationCodeViewModel>().ValidateCodeCommand, "173205");
            WaitFor<EnablePINViewModel>();
            Assert.DoesNotContain(Screens, s => s is ESignViewModel);
        }

        [Fact]
        public void APinSetAfterSignInOpensTheNextStartWithoutThePassword()
        {
            StartApp();
            SignIn("jroe", "Secret#22");
            var question = WaitFor<ChallengeQuestionViewModel>();
            question.UserAnswer = "Maple";
            Run(question.NextUserCommand);
            Run(WaitFor<EnablePINViewModel>().EnableUserCommand);
            WaitFor<CreatePINViewModel>().PIN = "135790";
            // A confirmation that does not match goes back to choosing the PIN.
            WaitFor<PINConfirmationViewModel>().PIN = "135791";
            WaitFor<CreatePINViewModel>().PIN = "135790";
            WaitFor<PINConfirmationViewModel>().PIN = "135790";
            Run(WaitFor<EnableBalancePreviewViewModel>().EnableUserCommand);
            Dashboard();
            Assert.True(Settings.GetValue<bool>(SettingsKeys.PinEnabled));

            // The next start: balance preview without signing in, then PIN login.
            var preview = Assert.IsType<BalancePreviewViewModel>(NextStart());
            WaitFor(() => preview.Options?.Count > 0, "the previewed accounts");
            Run(preview.LoginUserCommand);
            var login = WaitFor<LoginViewModel>();
            Assert.Equal(LoginViewModel.LoginTypes.Pin, login.LoginType);
            Run(login.PINLoginUserCommand);
            var pin = WaitFor<PINLoginViewModel>();
            pin.PIN = "999999";
            Settle();
            Assert.Same(pin, Screen);
            pin.PIN = "135790";
            Dashboard();
        }

        [Fact]
        public void FingerprintEnabledAtTheSignInOfferIsOfferedOnTheNextStart()
        {
            SignInWithAPin(enableFingerprint: true, pin: "907531");

            // The next start offers fingerprint login: an unrecognised finger stays on Login, a recognised one signs in.
            var login = Assert.IsType<LoginViewModel>(NextStart());
            WaitFor(() => login.LoginType == LoginViewModel.LoginTypes.Fingerprint, "fingerprint login");
            FingerprintManagerCompat.Touch(recognised: false);
            Settle();
            Assert.Same(login, Screen);
            FingerprintManagerCompat.Touch(recognised: true);
            Dashboard();
        }

        [Fact]
        public async Task ThePinIsChangedFromSettingsAfterTheOldOneIsConfirmed()
        {
            SignInWithAPin(enableFingerprint: false, pin: "111222");

            // Settings > App & login > update PIN.
            var settings = SettingsList();
            Run(settings.RowSelectedCommand, settings.Rows.OfType<SettingsListViewModel.AppLoginRowViewModel>().Single());
            AppLoginViewModel appLogin = null;
            WaitFor(() => (appLogin = Shown<AppLoginViewModel>()) != null && appLogin.FingerprintRow != null, "the app and login switches");
            Run(appLogin.RowSelectedCommand, appLogin.UpdatePinRow);
            // Two wrong PINs before the right one; the right one restores all three attempts.
            var oldPin = WaitFor<ConfirmOldPINViewModel>();
            for (var i = 0; i < 2; i++)
            {
                oldPin.PIN = "999999";
                WaitFor(() => oldPin.PIN == "", "the wrong PIN refused");
            }
            oldPin.PIN = "111222";
            WaitFor<CreateOrUpdatePinViewModel>().PIN = "333444";
            WaitFor<ConfirmNewPinViewModel>().PIN = "333444";
            WaitFor(() => !(Screen is ConfirmNewPinViewModel), "the new PIN saved");
            Assert.True((await SecureStorage.GetElevationTokenWithPINAsync("333444")).IsSuccess);
            Assert.True(Settings.GetValue<bool>(SettingsKeys.PinEnabled));

            // The fingerprint switch turned on asks for the PIN; the next start offers fingerprint login.
            appLogin.FingerprintRow.On = true;
            WaitFor(() => Screens.OfType<ConfirmOldPINViewModel>().Count() == 2, "the PIN asked again");
            var confirm = Screens.OfType<ConfirmOldPINViewModel>().Last();
            confirm.PIN = "999999";
            WaitFor(() => confirm.PIN == "", "the wrong PIN refused without signing off");
            confirm.PIN = "333444";
            WaitFor(() => Screen != confirm, "fingerprint turned on");
            var login = Assert.IsType<LoginViewModel>(NextStart());
            WaitFor(() => login.LoginType == LoginViewModel.LoginTypes.Fingerprint, "fingerprint login");
            FingerprintManagerCompat.Touch(recognised: true);
            Dashboard();
        }

        [Fact]
        public void TheSettingsChallengeQuestionShowsTheMemberNumber()
        {
            SignInToDashboard();
            var settings = SettingsList();
            Run(settings.RowSelectedCommand, settings.Rows.OfType<SettingsListViewModel.ProfileRowViewModel>().Single());
            ProfileViewModel profile = null;
            WaitFor(() => (profile = Shown<ProfileViewModel>()) != null && profile.Rows.Count > 0, "the profile");
            Run(profile.RowSelectedCommand, profile.Rows.OfType<MembershipNumberViewModel>().Single());
            var question = WaitFor<SettingsChallengeQuestionViewModel>();
            question.UserAnswer = "Maple";
            Run(question.NextUserCommand);
            Assert.Equal("1000456", WaitFor<AccountNumberDialogViewModel>().MembershipNumber);
        }

        [Fact]
        public async Task SignOffEndsTheSessionAtTheServerAndReturnsToLogin()
        {
            var dashboard = SignInToDashboard();
            Run(dashboard.SignOffUserCommand);
            Run(WaitFor<SignOffDialogViewModel>().ActionCommand);
            WaitFor<LoginViewModel>();
            Opened<SelvaVan.Droid.Activities.Login.LoginActivity>();
            var accounts = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert).Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.Equal((int)SelvaVan.Core.Services.API.HttpStatusCode.NoHealth, accounts.Value.HttpStatusCode);
        }

        /// <summary>
        /// The session timer, as the app runs it (one interval per poll, the length from the server's SESSIONTIMEOUT:
        /// 10 intervals), with a short interval instead of a minute so the test need not wait minutes.
        /// </summary>
        static ITimeoutService FastSessionTimer(int intervalMilliseconds)
        {
            var timer = Mvx.Resolve<ITimeoutService>();
            SetIntervals(timer, intervalMilliseconds, 20);
            timer.ResetTimer();
            return timer;
        }

        static void SetIntervals(ITimeoutService timer, int intervalMilliseconds, int pollMilliseconds)
        {
            foreach (var (field, milliseconds) in new[] { ("_timeSpan", intervalMilliseconds), ("_pollTimeSpan", pollMilliseconds), ("_offset", pollMilliseconds) })
                typeof(TimeoutService).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(timer, TimeSpan.FromMilliseconds(milliseconds));
        }

        bool Warned(int times) => Alerts.Count(a => a.Title?.ToString() == "SessionExpiredTitle") >= times;

        [Fact]
        public async Task AnUnansweredTimeoutWarningTimesTheSessionOutToLogin()
        {
            SignInWithTheCodeToDashboard();
            // Ten intervals outlast the timed-out screen's 3 s, so the sign-off comes before the next session's warning.
            var timer = FastSessionTimer(500);
            // The timer runs the time-out on its own thread (warning, timed-out screen, sign-off, back to login); the
            // host starts the activities it asked for once that is done and the timer is back to minutes. The sign-off
            // sets NONE for its server call only, then clears the session to NoAccess.
            Assert.True(Until(() => Mvx.Resolve<ISessionRepository>().CurrentAccessLevel is AccessLevel.NONE or AccessLevel.NoAccess), "the session timed out");
            System.Threading.Thread.Sleep(500);
            SetIntervals(timer, 60000, 1000);
            System.Threading.Thread.Sleep(3500);
            Assert.True(Warned(1));
            Assert.DoesNotContain(Alerts, a => a.IsShowing && a.Title?.ToString() == "SessionExpiredTitle");
            WaitFor<LoginViewModel>();
            Assert.True(Screens.ToList().FindIndex(s => s is SessionTimedOutViewModel) > Screens.ToList().FindIndex(s => s is DashboardViewModel));
            var accounts = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert).Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.Equal((int)SelvaVan.Core.Services.API.HttpStatusCode.NoHealth, accounts.Value.HttpStatusCode);
        }

        [Fact]
        public async Task ContinuingAtTheWarningKeepsTheSession()
        {
            SignInToDashboard();
            var timer = FastSessionTimer(250);
            Assert.True(Until(() => Warned(1)), "the timeout warning");
            Alerts.Last().Click(Android.App.AlertDialog.ButtonPositive);
            Assert.True(Until(() => Warned(2)), "the next warning, a full session later");
            SetIntervals(timer, 60000, 1000);
            timer.StopTimer();
            Assert.DoesNotContain(Screens, s => s is SessionTimedOutViewModel);
            var accounts = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert).Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.True(accounts.IsSuccess, accounts.ErrorMessage);
        }

        static bool Until(Func<bool> condition) => System.Threading.SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(15));

        [Fact]
        public async Task LogoutClearsTheDeviceAndReturnsToLogin()
        {
            SignInToDashboard();
            var settings = SettingsList();
            Run(settings.RowSelectedCommand, settings.Rows.OfType<SettingsListViewModel.LogoutRowViewModel>().Single());
            Run(WaitFor<LogoutDialogViewModel>().ActionCommand);
            WaitFor<LoginViewModel>();
            Opened<SelvaVan.Droid.Activities.Login.LoginActivity>();
            Assert.Null(await SecureStorage.Get(SecureKeys.Username));
            var accounts = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert).Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.Equal((int)SelvaVan.Core.Services.API.HttpStatusCode.NoHealth, accounts.Value.HttpStatusCode);
        }

        [Fact]
        public void TheServerInMaintenanceShowsSystemMaintenance()
        {
            var state = (SelvaVan.BankServer.State)Server.Server.Services.GetService(typeof(SelvaVan.BankServer.State));
            StartApp();
            state.Config.MaintenanceMode = true;
            try
            {
                SignIn("jdoe", "Passw0rd!");
                WaitFor<SystemMaintenanceViewModel>();
                Opened<SelvaVan.Droid.Activities.SystemMaintenanceActivity>();
            }
            finally
            {
                state.Config.MaintenanceMode = false;
            }
        }

        [Fact]
        public void NoNetworkAtTheOneTimeCodeShowsNetworkUnavailable()
        {
            StartApp();
            SignIn("jdoe", "Passw0rd!");
            var code = WaitFor<AuthenticationCodeViewModel>();
            var connectivity = (Android.Net.ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
            var network = connectivity.ActiveNetworkInfo;
            connectivity.ActiveNetworkInfo = null;
            try
            {
                Run(code.ValidateCodeCommand, "123456");
                WaitFor<NetworkUnavailableDialogViewModel>();
            }
            finally
            {
                connectivity.ActiveNetworkInfo = network;
            }
        }
    }
}
