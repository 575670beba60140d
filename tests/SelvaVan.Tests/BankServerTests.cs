using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using SelvaVan.BankServer;
using SelvaVan.Core;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using Xunit;
using LoginRequest = SelvaVan.Core.Models.API.Login.Request;
using VerifyOtpRequest = SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp.Request;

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

    /// <summary>Tests that reset the IoC container and call the server run one at a time, after the others.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class BankServerCollection : ICollectionFixture<BankServerFixture>
    {
        public const string Name = "Bank server";
    }

    /// <summary>The core's own Refit clients, built by Application.Initialize, against the stand-in server.</summary>
    [Collection(BankServerCollection.Name)]
    public class BankServerTests
    {
        sealed class Storage : ISecureStorageService
        {
            readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public bool ElevationTokenExists => false;
            public Task<Result<string>> GetElevationTokenWithPINAsync(string PIN) => Task.FromResult<Result<string>>(null);
            public Task<FingerprintResult> GetElevationTokenWithFingerAsync() => Task.FromResult<FingerprintResult>(null);
            public Task<bool> SaveElevationTokenAsync(string elevationToken, string PIN = null) => Task.FromResult(false);
            public Task Put(string key, string val) { _values[key] = val; return Task.CompletedTask; }
            public Task<string> Get(string key, string defaultValue = null) => Task.FromResult(_values.TryGetValue(key, out var v) ? v : defaultValue);
            public void Clear(string key) => _values.Remove(key);
            public void ClearFingerprintElevationToken() { }
            public void ClearPINElevationToken() { }
        }

        sealed class Device : IPlatformInfoService, INetworkService, IStringsService
        {
            public string UserAgent => "SelvaVan.Tests";
            public string Platform => "Android";
            public string Source => "native";
            public string FingerprintTechnologyName => "Fingerprint";
            public string StoreName => "Play Store";
            public bool IsTablet => false;
            public string Version => "1.0";
            public string RemoteDepositVersion => "1.0";
            public bool IsNetworkAvailable => true;
            public event Action<NetworkAvailabilityChangedEventArgs> NetworkAvailabilityChange { add { } remove { } }
            public string LocalizedString(string key, params object[] args) => key;
        }

        readonly Storage _storage = new Storage();

        public BankServerTests()
        {
            MvxSimpleIoCContainer.Initialize();
            Cheesebaron.MvxPlugins.Settings.PluginLoader.Instance.EnsureLoaded();
            MvvmCross.Plugins.Messenger.PluginLoader.Instance.EnsureLoaded();
            var device = new Device();
            Mvx.RegisterSingleton<ISecureStorageService>(_storage);
            Mvx.RegisterSingleton<IPlatformInfoService>(device);
            Mvx.RegisterSingleton<INetworkService>(device);
            Mvx.RegisterSingleton<IStringsService>(device);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IAlertService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IBackgroundService>.Create().Item1);
            new Application().Initialize();
            _storage.Put("UniqueDeviceId", Guid.NewGuid().ToString());
        }

        /// <summary>The request LoginViewModel builds: the device id as client system id and unique id.</summary>
        LoginRequest Credentials(string username, string password)
        {
            var deviceId = _storage.Get("UniqueDeviceId").Result;
            return new LoginRequest
            {
                Username = username,
                Password = password,
                ClientSystemId = deviceId,
                UserClientSystemInfo = new LoginRequest.UserClientSystemInfoStruct { Platform = "Android", UniqueID = deviceId },
                Source = "native"
            };
        }

        [Fact]
        public async Task MemberLogsInWithTheOneTimeCodeAndReadsTheAccounts()
        {
            var login = Mvx.Resolve<ILoginService>();
            var signIn = await Load.Post(Credentials("jdoe", "Passw0rd!")).Call(login.LoginV3);
            Assert.True(signIn.IsSuccess, signIn.ErrorMessage);
            Assert.Equal(SelvaVan.Core.Constants.SecurityKeys.AuthModeOTP, signIn.Value.LoginInfo.AuthenticationMode);
            await _storage.Put(AldevoStorageKeys.BearerToken, signIn.Value.LoginInfo.Token);

            var sent = await Load.Get().Call(login.SendOtp);
            Assert.True(sent.IsSuccess && sent.Value.Info.IsCodeSent, sent.ErrorMessage);
            var verified = await Load.Post(new VerifyOtpRequest { Code = "123456" }).Call(login.VerifyOtp);
            Assert.True(verified.IsSuccess && verified.Value.Info.IsValidOtp, verified.ErrorMessage);

            var accounts = await Load.Get().Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.True(accounts.IsSuccess, accounts.ErrorMessage);
            Assert.Equal(new[] { "S01", "S10", "S70", "S80", "S05" }, accounts.Value.ShareList.Select(s => s.Id));
            Assert.Equal(2500.00m, accounts.Value.ShareList.Single(s => s.Id == "S01").Balance);
            Assert.Equal(1840.55m, accounts.Value.ShareList.Single(s => s.Id == "S10").Balance);
            Assert.Equal(640.20m, accounts.Value.CreditCardList.Single().Balance);
        }

        [Fact]
        public async Task AWrongPasswordOpensNoSessionAndAccountsAreRefusedAsAnExpiredSession()
        {
            var signIn = await Load.Post(Credentials("jroe", "wrong")).Call(Mvx.Resolve<ILoginService>().LoginV3);
            Assert.True(signIn.IsError);
            Assert.Null(signIn.Value.LoginInfo);
            Assert.StartsWith("The username or password you entered is incorrect.", signIn.ErrorMessage);

            var accounts = await Load.Get().Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.True(accounts.IsError);
            Assert.Equal((int)SelvaVan.Core.Services.API.HttpStatusCode.NoHealth, accounts.Value.HttpStatusCode);
        }
    }
}
