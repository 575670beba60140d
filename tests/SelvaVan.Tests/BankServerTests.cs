using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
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
    /// <summary>The core's own Refit clients, built by Application.Initialize in the app's start, against the stand-in server.</summary>
    [Collection(BankServerCollection.Name)]
    public class BankServerTests : AppTest
    {
        public BankServerTests(BankServerFixture server) : base(server)
        {
            StartApp();
            // xunit builds a new instance for each test, so each test gets its own device id. Wait
            // blocks here because a constructor cannot await.
            SecureStorage.Put("UniqueDeviceId", Guid.NewGuid().ToString()).Wait();
        }

        /// <summary>The request LoginViewModel builds: the device id as client system id and unique id.</summary>
        LoginRequest Credentials(string username, string password)
        {
            var deviceId = SecureStorage.Get("UniqueDeviceId").Result;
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
            // A failed call does not throw: its result reports IsSuccess or IsError, with
            // ErrorMessage, and still carries a Value.
            var signIn = await Load.Post(Credentials("jdoe", "Passw0rd!")).Call(login.LoginV3);
            Assert.True(signIn.IsSuccess, signIn.ErrorMessage);
            Assert.Equal(SelvaVan.Core.Constants.SecurityKeys.AuthModeOTP, signIn.Value.LoginInfo.AuthenticationMode);
            await SecureStorage.Put(AldevoStorageKeys.BearerToken, signIn.Value.LoginInfo.Token);

            var sent = await Load.Get().Call(login.SendOtp);
            Assert.True(sent.IsSuccess && sent.Value.Info.IsCodeSent, sent.ErrorMessage);
            var verified = await Load.Post(new VerifyOtpRequest { Code = "123456" }).Call(login.VerifyOtp);
            Assert.True(verified.IsSuccess && verified.Value.Info.IsValidOtp, verified.ErrorMessage);

            var accounts = await Load.Get().Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.True(accounts.IsSuccess, accounts.ErrorMessage);
            // Assert.Equal compares the sequences in order, so the server must list the shares in
            // exactly this order.
            Assert.Equal(new[] { "S01", "S10", "S70", "S80", "S05" }, accounts.Value.ShareList.Select(s => s.Id));
            Assert.Equal(2500.00m, accounts.Value.ShareList.Single(s => s.Id == "S01").Balance);
            Assert.Equal(640.20m, accounts.Value.CreditCardList.Single().Balance);
        }

        [Fact]
        public async Task AWrongPasswordOpensNoSessionAndAccountsAreRefusedAsAnExpiredSession()
        {
            var signIn = await Load.Post(Credentials("jroe", "wrong")).Call(Mvx.Resolve<ILoginService>().LoginV3);
            Assert.True(signIn.IsError);
            // On a refused login Value is still set and only LoginInfo is null.
            Assert.Null(signIn.Value.LoginInfo);
            Assert.StartsWith("The username or password you entered is incorrect.", signIn.ErrorMessage);

            var accounts = await Load.Get().Call(Mvx.Resolve<IAccountService>().GetAccounts);
            Assert.True(accounts.IsError);
            // The expected code is the core's own NoHealth value, cast to int to match the
            // response's integer status.
            Assert.Equal((int)SelvaVan.Core.Services.API.HttpStatusCode.NoHealth, accounts.Value.HttpStatusCode);
        }
    }
}
