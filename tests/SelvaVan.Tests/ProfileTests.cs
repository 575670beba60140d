/*
 * Drives the app's view models end to end against the shared bank server, covering the locator
 * reached from login and the profile and settings screens under the dashboard. ReturningLogin,
 * SettingsTab and PersonalInfo each build a starting screen, and Select runs a row command and
 * waits for a new screen of the wanted type. Tests that change server data restore it in finally
 * blocks, even when an assertion fails. This matters because xUnit gives every class in the
 * collection the same fixture, so other tests read the same personal data and flags.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using MvvmCross.Platform;
using SelvaVan.Core;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services.API.Settings;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.ATMLocator;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Table;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>The ATM and branch locator; profile and settings.</summary>
    [Collection(BankServerCollection.Name)]
    public class ProfileTests : AppTest
    {
        /// <summary>
        /// xUnit passes every class in the collection the same fixture instance, so server state
        /// carries over from one test to the next.
        /// </summary>
        public ProfileTests(BankServerFixture server) : base(server) { }

        /// <summary>A returning member's Login (saved user name), the stand-in device near the seeded locations.</summary>
        async Task<LoginViewModel> ReturningLogin(bool locationGranted)
        {
            // The first start sets up a device whose secure storage can take the saved user name.
            // The second start keeps that device, so login opens as it does for a returning
            // member.
            StartApp();
            await SecureStorage.Put(SecureKeys.Username, "jdoe");
            return Assert.IsType<LoginViewModel>(StartApp(keepDevice: true, prepareDevice: () =>
            {
                // Fine-location permission is added only when granted; otherwise the locator must
                // do without it, as the denied test checks.
                if (locationGranted) HostDevice.GrantedPermissions.Add(Android.Manifest.Permission.AccessFineLocation);
                // The last known fix is set in both cases, so the denied test shows the locator
                // ignores a position it could read. Its latitude of 40.0 is what the first test
                // expects back as the locator's coordinates.
                LocationManager.LastKnown = new Location(LocationManager.GpsProvider) { Latitude = 40.0, Longitude = -89.0, Accuracy = 10 };
            }));
        }

        /// <summary>The settings tab of the dashboard (its fragment opens the settings list), loaded from the server.</summary>
        SettingsListViewModel SettingsTab()
        {
            SignInToDashboard();
            // The settings list appears after sign-in completes. Last takes the newest instance if
            // an earlier one is still listed.
            WaitFor(() => Screens.OfType<SettingsListViewModel>().Any(), "the settings list");
            var list = Screens.OfType<SettingsListViewModel>().Last();
            // ViewAppearing is called by hand, as a view would call it. A non-empty disclaimer is
            // taken as the sign that the server's data has arrived.
            list.ViewAppearing();
            WaitFor(() => !string.IsNullOrEmpty(list.Disclaimer), "the settings footer");
            return list;
        }

        T Select<T>(System.Windows.Input.ICommand command, RowViewModel row) where T : class, MvvmCross.Core.ViewModels.IMvxViewModel
        {
            // Counting before the command means an earlier screen of the same type cannot satisfy
            // the wait. For example, with one PersonalInfoViewModel already shown, before is 1 and
            // the wait needs 2.
            var before = Screens.OfType<T>().Count();
            Run(command, row);
            // A fragment screen (profile, app and login) is shown inside the More container, which is shown after it.
            WaitFor(() => Screens.OfType<T>().Count() > before, typeof(T).Name);
            return Screens.OfType<T>().Last();
        }

        /// <summary>
        /// Returns one section's row values in order, so a whole section can be compared at once.
        /// As the tests use them, section 0 holds the address, 1 the phone numbers and 2 the email
        /// addresses.
        /// </summary>
        static string[] Values(PersonalInfoViewModel info, int section) => info.Sections[section].Items.Select(r => r.Value).ToArray();

        [Fact]
        public async Task FindAtmsFromLoginListsTheNearbyLocationsNearestFirstWithTheirDetail()
        {
            var login = await ReturningLogin(locationGranted: true);
            // A saved user name makes login offer the find-ATMs command instead of hiding it.
            Assert.False(login.FindATMsUserCommand.Hidden);

            Run(login.FindATMsUserCommand);
            var locator = WaitFor<ATMLocatorViewModel>();
            // Locations stays null until the first search has answered.
            WaitFor(() => locator.Locations != null, "the locations");

            Assert.Equal(40.0, locator.Coordinates.Latitude);
            // The order is by distance from the device's last known fix, nearest first.
            Assert.Equal(new[] { "SelvaVan Main Office", "Riverton Station ATM", "Grocery Mart ATM", "Campus Center ATM", "Hospital Lobby ATM",
                "Fuel Stop ATM", "SelvaVan Northside", "SelvaVan Lakeview" }, locator.Locations.Select(l => l.Name));
            Assert.Equal("0.1 mi", locator.Locations[0].Distance);

            // Only deposit-taking locations, then a search by address (which ends tracking of the device's location).
            locator.DepositOnly = true;
            WaitFor(() => locator.Locations.Count == 3, "the deposit-taking locations");
            Assert.Equal(new[] { "SelvaVan Main Office", "Campus Center ATM", "SelvaVan Northside" }, locator.Locations.Select(l => l.Name));
            locator.DepositOnly = false;
            locator.LocationsQuery = "Shoreline";
            WaitFor(() => locator.Locations.Count == 1, "the location on Shoreline Drive");
            Assert.False(locator.TrackingLocation);
            // The coordinates move to the searched address, so the latitude no longer equals the
            // device's 40.0.
            Assert.Equal(39.9602, locator.Coordinates.Latitude);

            var detail = Select<ATMDetailViewModel>(locator.RowSelectedCommand, locator.Locations[0]);
            Assert.Equal("SelvaVan Lakeview", detail.Name);
            Assert.Equal("88 Shoreline Drive", detail.Address);
            Assert.Equal("Riverton, IL 62999", detail.CityStateZip);
            Assert.Equal(new[] { "ATM" }, detail.Services);
        }

        [Fact]
        public async Task WithLocationDeniedTheLocatorShowsButTracksNothing()
        {
            var login = await ReturningLogin(locationGranted: false);

            Run(login.FindATMsUserCommand);
            var locator = WaitFor<ATMLocatorViewModel>();
            // Settle and the sleep give any search that the debounce would start time to run, so
            // the nulls below prove no search happened.
            Settle();
            System.Threading.Thread.Sleep(600); // longer than the locator's search debounce

            Assert.Null(locator.Locations);
            Assert.Null(locator.Coordinates);
            // The location watcher is never started without permission.
            Assert.False(Mvx.Resolve<MvvmCross.Plugins.Location.IMvxLocationWatcher>().Started);
        }

        /// <summary>Settings > Profile > Personal info, its data loaded from the server.</summary>
        PersonalInfoViewModel PersonalInfo()
        {
            var list = SettingsTab();
            // Single fails if the list shows no profile row or more than one.
            var profile = Select<ProfileViewModel>(list.RowSelectedCommand, list.Rows.OfType<SettingsListViewModel.ProfileRowViewModel>().Single());
            var info = Select<PersonalInfoViewModel>(profile.RowSelectedCommand, profile.Rows.OfType<UpdateInfoRowViewModel>().Single());
            WaitFor(() => info.Sections.Count == 3, "the personal data");
            return info;
        }

        [Fact]
        public void PersonalDataComesFromTheServerAndAnEditedEmailIsSavedThereAndShownAgain()
        {
            var info = PersonalInfo();
            Assert.Equal(new[] { "2175550100", "2175550101" }, Values(info, 1));
            Assert.Equal(new[] { "jane.doe@example.com" }, Values(info, 2));

            var edit = Select<EditEmailAddressViewModel>(info.RowSelectedCommand, info.Sections[2].Items[0]);
            Assert.Equal("jane.doe@example.com", edit.Value);
            try
            {
                edit.Value = "jane.doe@example.org";
                Run(edit.CompleteUserCommand);
                WaitFor(() => info.Sections.Count == 3 && Values(info, 2)[0] == "jane.doe@example.org", "the new email on Personal Info");
                // Reading straight from the service, not the screen, proves the server stored the
                // email; Result blocks until it answers.
                Assert.Equal("jane.doe@example.org", Mvx.Resolve<ISettingsService>().PersonalData(default).Result.Info.EmailAddresses[0].EmailAddress);
            }
            finally
            {
                // Puts the seeded primary email back, so later tests reading Personal info see the
                // original value.
                var restore = new Core.Models.API.Settings.UpdateEmail.Request { EmailAddressType = Core.Models.API.Settings.EmailAddressType.Primary, EmailAddress = "jane.doe@example.com" };
                Mvx.Resolve<ISettingsService>().UpdateEmail(restore, default).Wait();
            }
        }

        [Fact]
        public void AnEditedAddressIsSavedAtTheServerAndShownOnPersonalInfo()
        {
            var info = PersonalInfo();

            var edit = Select<EditAddressViewModel>(info.RowSelectedCommand, info.Sections[0].Items[0]);
            Assert.Equal("100 Example Street", edit.Address1);
            var settings = Mvx.Resolve<ISettingsService>();
            try
            {
                edit.Address1 = "7 Harbor Lane";
                Run(edit.CompleteUserCommand);
                // The address row starts with the first address line followed by a comma, so the
                // comma keeps a longer street name from matching.
                WaitFor(() => info.Sections.Count == 3 && Values(info, 0)[0].StartsWith("7 Harbor Lane,"), "the new address on Personal Info");
                Assert.Equal("7 Harbor Lane", settings.PersonalData(default).Result.Info.Addresses[0].Address1);
            }
            finally
            {
                // Re-reads the whole stored address and changes only Address1, so the update
                // request carries the other fields unchanged.
                var restore = settings.PersonalData(default).Result.Info.Addresses[0];
                restore.Address1 = "100 Example Street";
                settings.UpdateAddress(new Core.Models.API.Settings.UpdateAddress.Request(restore), default).Wait();
            }
        }

        [Theory]
        [InlineData(2, "jane.doe-at-example")]
        [InlineData(1, "555-01")]
        public void AnInvalidEmailOrPhoneIsRefusedAndNothingChanges(int section, string value)
        {
            var info = PersonalInfo();
            var before = Values(info, section);

            Run(info.RowSelectedCommand, info.Sections[section].Items[0]);
            WaitFor(() => Screen is IFieldEntryViewModel<string>, "the edit screen");
            // The email and phone edit screens are different types that share only
            // IFieldEntryViewModel<string>. dynamic binds Value and CompleteUserCommand at run
            // time for either one.
            dynamic edit = Screen;
            edit.Value = value;
            AsyncUserCommand complete = edit.CompleteUserCommand;
            Run(complete);

            WaitFor(() => Alerts.Any(a => a.IsShowing), "the refusal");
            Assert.Contains("not valid", Alerts.Last().Message);
            // After the refusal the same edit screen is still current, so the member can correct
            // the value.
            Assert.Same((object)edit, Screen);
            // Compares with the server's list for the same section (emails for 2, phones
            // otherwise), proving nothing was saved.
            Assert.Equal(before, Mvx.Resolve<ISettingsService>().PersonalData(default).Result.Info is var p && section == 2
                ? p.EmailAddresses.Select(e => e.EmailAddress).ToArray() : p.PhoneNumbers.Select(n => n.PhoneNumber).ToArray());

            // An empty value cannot be saved at all.
            edit.Value = " ";
            // A value that is only whitespace counts as empty and disables saving.
            Assert.False(complete.Enabled);
        }

        [Fact]
        public void AppAndLoginSwitchesShowTheServersTotalDepositFlagAndSaveTheChanges()
        {
            var list = SettingsTab();
            var appLogin = Select<AppLoginViewModel>(list.RowSelectedCommand, list.Rows.OfType<SettingsListViewModel.AppLoginRowViewModel>().Single());
            // TotalBalanceRow stays null until the settings have loaded.
            WaitFor(() => appLogin.TotalBalanceRow != null, "the switches");
            Assert.True(appLogin.TotalBalanceRow.On);
            var settings = Mvx.Resolve<ISettingsService>();
            try
            {
                appLogin.TotalBalanceRow.On = false;
                // Turning the switch off writes to the server with no save step and also clears
                // the local aggregate-balance setting.
                WaitFor(() => settings.SettingsInfo(default).Result.Info.TotalDepositBalanceFlag == false, "the flag off on the server");
                Assert.False(Settings.GetValue<bool>(SettingsKeys.AggregateBalanceEnabled));

                var preview = appLogin.Rows.OfType<BalancePreviewSwitchRowViewModel>().Single();
                // The preview switch starts off, and only a local setting records it, not the
                // server.
                Assert.False(preview.On);
                preview.On = true;
                Assert.True(Settings.GetValue<bool>(SettingsKeys.BalancePreviewEnabled));
            }
            finally
            {
                // Sets the server flag back on, its seeded value, for later tests.
                settings.UpdateTotalDepositFlag(new Core.Models.API.Settings.UpdateBalanceFlag.Request { UpdateValue = true }, default).Wait();
            }
        }
    }
}
