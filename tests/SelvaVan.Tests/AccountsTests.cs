using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using SelvaVan.Core;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Table;
using Xunit;
using Account = SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Tests
{
    /// <summary>Issue 8: the dashboard account list, account detail per kind, transactions, filters, inquiry, MICR.</summary>
    [Collection(BankServerCollection.Name)]
    public class AccountsTests
    {
        #region private start (the core's Application against the stand-in server, a presenter that records)

        sealed class Presenter : MvxViewPresenter
        {
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();
            public readonly List<IMvxViewModel> Closed = new List<IMvxViewModel>();
            public override void Show(MvxViewModelRequest request) { lock (Shown) Shown.Add(((MvxViewModelInstanceRequest)request).ViewModelInstance); }
            public override void ChangePresentation(MvxPresentationHint hint) => HandlePresentationChange(hint);
            public override void Close(IMvxViewModel viewModel) { lock (Closed) Closed.Add(viewModel); }
        }

        /// <summary>The device; it reports itself in the background so the session timer (a static Timer shared by every
        /// TimeoutService this process builds) is not started by these tests.</summary>
        sealed class Device : ISecureStorageService, IPlatformInfoService, INetworkService, IStringsService, IBackgroundService
        {
            public event Action BackgroundStateChanged { add { } remove { } }
            public void EnteredForeground() { }
            public void EnteredBackground() { }
            public bool IsBackgrounded() => true;
            public double TimeoutLength { set { } }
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

        readonly Presenter _presenter = new Presenter();
        readonly AppStartTests.Recorder<IAlertService> _alerts;

        public AccountsTests()
        {
            MvxSimpleIoCContainer.Initialize();
            Cheesebaron.MvxPlugins.Settings.PluginLoader.Instance.EnsureLoaded();
            MvvmCross.Plugins.Messenger.PluginLoader.Instance.EnsureLoaded();
            var device = new Device();
            Mvx.RegisterSingleton<ISecureStorageService>(device);
            Mvx.RegisterSingleton<IPlatformInfoService>(device);
            Mvx.RegisterSingleton<INetworkService>(device);
            Mvx.RegisterSingleton<IStringsService>(device);
            IAlertService alerts;
            (alerts, _alerts) = AppStartTests.Recorder<IAlertService>.Create();
            Mvx.RegisterSingleton(alerts);
            Mvx.RegisterSingleton<IBackgroundService>(device);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IAnalyticsService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IToastService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IBalloonService>.Create().Item1);
            Mvx.RegisterSingleton<IMvxViewPresenter>(_presenter);
            Mvx.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            new Application().Initialize();
            device.Put("UniqueDeviceId", Guid.NewGuid().ToString());
        }

        /// <summary>Signs in as the seeded member: password, the one-time code, e-sign.</summary>
        static async Task SignIn()
        {
            var login = Mvx.Resolve<ILoginService>();
            var storage = Mvx.Resolve<ISecureStorageService>();
            var deviceId = await storage.Get("UniqueDeviceId");
            var signIn = await Load.Post(new Core.Models.API.Login.Request
            {
                Username = "jdoe", Password = "Passw0rd!", ClientSystemId = deviceId, Source = "native",
                UserClientSystemInfo = new Core.Models.API.Login.Request.UserClientSystemInfoStruct { Platform = "Android", UniqueID = deviceId }
            }).Call(login.LoginV3);
            Assert.True(signIn.IsSuccess, signIn.ErrorMessage + signIn.Exception);
            await storage.Put(AldevoStorageKeys.BearerToken, signIn.Value.LoginInfo.Token);
            Assert.True((await Load.Get().Call(login.SendOtp)).IsSuccess);
            var verified = await Load.Post(new Core.Models.API.AuthenticationCode.VerifyOtp.Request { Code = "123456" }).Call(login.VerifyOtp);
            Assert.True(verified.IsSuccess && verified.Value.Info.IsValidOtp, verified.ErrorMessage);
        }

        T Shown<T>() where T : class
        {
            lock (_presenter.Shown) return _presenter.Shown.OfType<T>().LastOrDefault();
        }

        static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                await Task.Delay(25);
            Assert.True(condition());
        }

        static readonly string OriginalOrder = "S01,S10,L20,CC40,S70,S80,L30,M50,S05,I60,S91";

        #endregion

        async Task<AccountListViewModel> Dashboard()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<AccountListViewModel>();
            return Shown<AccountListViewModel>();
        }

        static List<AccountViewModel> Rows(AccountListViewModel list) => list.Accounts.OfType<AccountViewModel>().ToList();

        [Fact]
        public async Task DashboardListsEveryAccountWithItsBalanceAndAKeptRearrangement()
        {
            var list = await Dashboard();

            Assert.False(list.IsLoading);
            var rows = Rows(list);
            Assert.Equal(new[] { "S01", "S10", "L20", "CC40", "S70", "S80", "L30", "M50", "S05", "S91" }, rows.Select(r => r.AccountInfo.Id));
            Assert.Equal("Primary Savings - S01", rows[0].AccountName);
            Assert.Contains("2,495.00", rows[0].AccountBalance);
            Assert.StartsWith("$", list.HeaderViewModel.Heading);

            // The member drags the checking account to the top; the order goes to the server.
            try
            {
                var checking = rows[1];
                list.Accounts.Remove(checking);
                list.Accounts.Insert(0, checking);
                list.SendCurrentOrder();
                var accounts = Mvx.Resolve<IAccountService>();
                await Until(() => accounts.GetAccounts(default).Result.SortOrder.StartsWith("S10,S01"));

                await Mvx.Resolve<IAccountsRepository>().UpdateAccounts();
                Assert.Equal(new[] { "S10", "S01", "L20" }, Rows(list).Take(3).Select(r => r.AccountInfo.Id));
            }
            finally
            {
                await Load.Post(new Core.Models.API.Configuration.Rearrange.Request { AccountIds = OriginalOrder }).Call(Mvx.Resolve<IAccountService>().Rearrange);
            }
        }

        async Task<AccountDetailViewModel<T>> Open<T>(AccountListViewModel list, string id) where T : Account.BaseAccountInfo
        {
            list.AccountSelectedCommand.Execute(Rows(list).Single(r => r.AccountInfo.Id == id));
            await Until(() => Shown<AccountDetailViewModel<T>>() != null);
            return Shown<AccountDetailViewModel<T>>();
        }

        [Fact]
        public async Task OpeningAnAccountShowsTheDetailOfItsKindAndItsTransactions()
        {
            var list = await Dashboard();

            var checking = await Open<Account.ShareInfo>(list, "S10");
            Assert.Equal(AccountState.Asset, list.LastSelectedAccountType);
            await Until(() => checking.QueryTransactions.Count > 0);
            Assert.Equal(TransactionState.Loaded, checking.TransactionLoadingState);
            Assert.Equal("TransactionsPending", checking.QueryTransactions[0].SectionName);
            Assert.Equal(new[] { "Debit card purchase - COFFEE CORNER (pending)" }, checking.QueryTransactions[0].Items.Select(t => t.Description));
            Assert.Equal(6, checking.QueryTransactions.SelectMany(s => s.Items).Count());
            Assert.NotEmpty(checking.AccountInfos);
            Assert.Contains(checking.AccountInfos, i => i is NicknameViewModel);

            var card = await Open<Account.CreditCardInfo>(list, "CC40");
            Assert.Equal(AccountState.Liability, list.LastSelectedAccountType);
            Assert.NotEmpty(card.AccountInfos);
            await Until(() => card.QueryTransactions.Count > 0);

            var loan = await Open<Account.LoanInfo>(list, "L20");
            Assert.NotEmpty(loan.AccountInfos);
            var mortgage = await Open<Account.MortgageInfo>(list, "M50");
            Assert.NotEmpty(mortgage.AccountInfos);
        }

        static TransactionListViewModel Transaction(AccountDetailViewModel<Account.ShareInfo> detail, string description) =>
            detail.QueryTransactions.SelectMany(s => s.Items).Single(t => t.Description == description);

        [Fact]
        public async Task ATransactionShowsItsCheckImageAndAnInquiryIsSentToTheServer()
        {
            var checking = await Open<Account.ShareInfo>(await Dashboard(), "S10");
            await Until(() => checking.QueryTransactions.Count > 0);

            checking.TransactionSelectedCommand.Execute(Transaction(checking, "Check 1001"));
            await Until(() => Shown<TransactionDetailViewModel>() != null);
            var detail = Shown<TransactionDetailViewModel>();
            Assert.Equal("-$125.00", detail.TransactionAmount);
            Assert.StartsWith("iVBORw0KGgo", detail.CheckImage);
            Assert.NotNull(detail.CheckImageUserCommand);

            detail.InquireUserCommand.Action.Execute(null);
            await Until(() => Shown<InquireTransactionViewModel>() != null);
            var inquiry = Shown<InquireTransactionViewModel>();
            Assert.False(inquiry.CompleteUserCommand.Enabled);
            inquiry.Value = "I did not write this check.";
            inquiry.CompleteUserCommand.Action.Execute(null);
            await Until(() => Shown<SuccessViewModel>() != null);
            Assert.Contains(inquiry, _presenter.Closed);
            Assert.Equal("InquiryTransactionSuccess", Shown<SuccessViewModel>().Message);
        }

        [Theory]
        [InlineData("", "", "50.00", "100.00", new[] { "ATM withdrawal - Riverton Main", "Debit card purchase - GROCERY MART" })]
        [InlineData("1000", "1002", "", "", new[] { "Check 1001" })]
        [InlineData("", "", "1,000.00", "2,000.00", new[] { "Payroll deposit EXAMPLE CORP" })]
        public async Task TheFiltersNarrowTheTransactionList(string checkFrom, string checkTo, string amountFrom, string amountTo, string[] expected)
        {
            var checking = await Open<Account.ShareInfo>(await Dashboard(), "S10");
            await Until(() => checking.QueryTransactions.Count > 0);

            checking.UpdateFilterUserCommand.Action.Execute(null);
            await Until(() => Shown<FilterTransactionsViewModel>() != null);
            var filter = Shown<FilterTransactionsViewModel>();
            filter.ViewAppeared();
            filter.Last30DaysUserCommand.Action.Execute(null);
            filter.CheckNumberRangeFromText = checkFrom;
            filter.CheckNumberRangeToText = checkTo;
            if (amountFrom != "") filter.AmountRangeFromText = amountFrom;
            if (amountTo != "") filter.AmountRangeToText = amountTo;
            filter.UpdateFilterUserCommand.Action.Execute(null);

            await Until(() => _presenter.Closed.Contains(filter));
            await Until(() => checking.QueryTransactions.SelectMany(t => t.Items).Count() == expected.Length);
            Assert.Equal(expected.OrderBy(d => d), checking.QueryTransactions.SelectMany(t => t.Items).Select(t => t.Description).OrderBy(d => d));
            Assert.Equal("FilterDialogLabelApplied", checking.FilterLabelText);
        }

        [Fact]
        public async Task ANicknameIsSavedAtTheServerAndShownInTheListAndTheDetail()
        {
            var list = await Dashboard();
            var savings = await Open<Account.ShareInfo>(list, "S05");
            var nickname = savings.AccountInfos.OfType<NicknameViewModel>().Single();
            try
            {
                nickname.SelectedCommand.Execute(null);
                await Until(() => Shown<EditNicknameViewModel>() != null);
                var edit = Shown<EditNicknameViewModel>();
                edit.CurrentNicknameText = "Trip fund";
                edit.CompleteUserCommand.Action.Execute(null);
                await Until(() => _presenter.Closed.Contains(edit));

                Assert.Equal("Trip fund", Rows(list).Single(r => r.AccountInfo.Id == "S05").AccountName);
                Assert.Equal("Trip fund", nickname.Value);
                var accounts = await Load.Get().Call(Mvx.Resolve<IAccountService>().GetAccounts);
                Assert.Equal("Trip fund", accounts.Value.ShareList.Single(a => a.Id == "S05").AccountNickName);
            }
            finally
            {
                await Load.Get().Call<string, string, Core.Models.API.BaseAPIRequest, Core.Models.API.NickName.Response>(
                    Mvx.Resolve<IAccountService>().UpdateNickName, "S05", "", Core.Models.API.BaseAPIRequest.Empty);
            }
        }

        [Fact]
        public async Task TheMicrAccountNumberIsShownAfterTheOneTimeCode()
        {
            var savings = await Open<Account.ShareInfo>(await Dashboard(), "S01");
            var micr = savings.AccountInfos.OfType<MicrNumberViewModel>().Single();
            Assert.Equal("xxxxxx01", micr.Value);

            micr.SelectedCommand.Execute(null);
            await Until(() => Shown<Core.ViewModels.Login.AuthenticationCodeViewModel>() != null);
            var code = Shown<Core.ViewModels.Login.AuthenticationCodeViewModel>();
            code.ValidateCodeCommand.Execute("123456");

            await Until(() => Shown<Core.ViewModels.Dialogs.MicrAccountNumberDialogViewModel>() != null);
            Assert.EndsWith("S01", Shown<Core.ViewModels.Dialogs.MicrAccountNumberDialogViewModel>().MicrAccountNumber);
        }
    }
}
