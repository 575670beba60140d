using System;
using System.Linq;
using System.Threading.Tasks;
using SelvaVan.Core;
using SelvaVan.Core.Constants;
using SelvaVan.Core.ViewModels.Login;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>The start: SplashActivity, Setup and AppStart on the host stand-in, against the stand-in server.</summary>
    [Collection(BankServerCollection.Name)]
    public class StartTests : AppTest
    {
        public StartTests(BankServerFixture server) : base(server) { }

        [Fact]
        public async Task FirstLaunchClearsSecureStorageAndShowsLogin()
        {
            Assert.IsType<LoginViewModel>(StartApp());
            Assert.True(Settings.GetValue<bool>(SettingsKeys.NotFirstLaunch));

            // Secure data left by an earlier install whose settings are gone: the next launch is a first launch again.
            await SecureStorage.Put(SecureKeys.Username, "jdoe");
            Settings.DeleteValue(SettingsKeys.NotFirstLaunch);
            var screen = StartApp(keepDevice: true);

            Assert.IsType<LoginViewModel>(screen);
            Assert.Null(await SecureStorage.Get(SecureKeys.Username));
            Assert.True(Settings.GetValue<bool>(SettingsKeys.NotFirstLaunch));
        }

        [Theory]
        [InlineData(7, typeof(BalancePreviewViewModel))]
        [InlineData(8, typeof(LoginViewModel))]
        public void BalancePreviewIsShownOnlyWithinSevenDaysOfTheLastShutdown(int daysAgo, Type expected)
        {
            StartApp();
            Settings.AddOrUpdateValue(SettingsKeys.BalancePreviewEnabled, true);
            Settings.AddOrUpdateValue(SettingsKeys.LastShutdown, DateTime.Today.AddDays(-daysAgo));

            StartApp(keepDevice: true);
            // The first screen shown. Balance preview has no preview session with this server: its loading fails, is
            // alerted, and the app goes on to Login.
            Assert.IsType(expected, Screens[0]);
            while (Alerts.Any(a => a.IsShowing)) Answer();
        }
    }
}
