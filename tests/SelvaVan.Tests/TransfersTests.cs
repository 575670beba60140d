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
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>
    /// Issue 9: transfers and transfer accounts, signed in as jdoe against the stand-in server. The transfers move
    /// money between accounts no other test reads (S70 IRA, S91 joint savings, L30 credit line; jroe's checking).
    /// </summary>
    [Collection(BankServerCollection.Name)]
    public class TransfersTests : IDisposable
    {
        #region private start (the core's Application against the stand-in server, a presenter that records)

        sealed class Presenter : MvxViewPresenter
        {
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();
            public override void Show(MvxViewModelRequest request) { lock (Shown) Shown.Add(((MvxViewModelInstanceRequest)request).ViewModelInstance); }
            public override void ChangePresentation(MvxPresentationHint hint) => HandlePresentationChange(hint);
            public override void Close(IMvxViewModel viewModel) { }
        }

        sealed class Device : ISecureStorageService, IPlatformInfoService, INetworkService, IStringsService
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
            public string LocalizedString(string key, params object[] args) => args == null || args.Length == 0 ? key : key + ":" + string.Join("|", args);
        }

        readonly Presenter _presenter = new Presenter();
        readonly AppStartTests.Recorder<IAlertService> _alerts;

        public TransfersTests()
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
            Mvx.RegisterSingleton(AppStartTests.Recorder<IBackgroundService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IAnalyticsService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IToastService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IBalloonService>.Create().Item1);
            Mvx.RegisterSingleton<IMvxViewPresenter>(_presenter);
            Mvx.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            new Application().Initialize();
            device.Put("UniqueDeviceId", Guid.NewGuid().ToString());
        }

        /// <summary>The session timer is static: stop it so the next test's app starts its own.</summary>
        public void Dispose() => Mvx.Resolve<ITimeoutService>().StopTimer();

        /// <summary>Signs in as the seeded member: password, the one-time code.</summary>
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

        static async Task Run(UserCommand command)
        {
            Assert.True(command.Enabled && !command.Hidden, command.Title);
            await ((IMvxAsyncCommand)command.Action).ExecuteAsync();
        }

        async Task<T> Next<T>(Func<Task> act) where T : class
        {
            var before = Shown<T>();
            await act();
            await Until(() => Shown<T>() != null && Shown<T>() != before);
            return Shown<T>();
        }

        Task<T> Next<T>(Action act) where T : class => Next<T>(() => { act(); return Task.CompletedTask; });

        int Alerts() => _alerts.Calls.Count(c => c.Name == nameof(IAlertService.Alert));

        #endregion

        static ITransferService Api => Mvx.Resolve<ITransferService>();

        static async Task<decimal> S70() =>
            (await Mvx.Resolve<Core.Services.API.Account.IAccountService>().GetAccounts(default)).ShareList.Single(s => s.Id == "S70").Balance;

        async Task<AccountListViewModel> Dashboard()
        {
            await Mvx.Resolve<IMvxNavigationService>().Navigate<AccountListViewModel>();
            return Shown<AccountListViewModel>();
        }

        static string BalanceOf(AccountListViewModel list, string id) =>
            list.Accounts.OfType<AccountViewModel>().Single(r => r.AccountInfo.Id == id).AccountBalance;

        static TransferAccountInfoViewModel Option(IEnumerable<SectionViewModel<TransferAccountInfoViewModel>> sections, string id) =>
            sections.SelectMany(s => s.Items).Single(o => o.TransferAccountInfo.AccountId == id);

        /// <summary>Landing, review, from and to chosen; returns the review and the step shown after "to".</summary>
        async Task<(ReviewTransferViewModel review, WorkflowViewModel next)> Choose(string fromId, string toId)
        {
            await Mvx.Resolve<IMvxNavigationService>().Navigate<TransferLandingViewModel>();
            var landing = Shown<TransferLandingViewModel>();
            landing.ViewAppearing();
            await Until(() => landing.UserCommands?.Count == 3);
            var review = await Next<ReviewTransferViewModel>(() => Run(landing.PrimaryUserCommand));
            var from = await Next<TransferFromViewModel>(() => review.ShowReviewTransferCommand.ExecuteAsync());
            from.CellSelectedCommand.Execute(Option(from.Options, fromId));
            var to = await Next<TransferToViewModel>(() => Run(from.CompleteUserCommand));
            to.CellSelectedCommand.Execute(Option(to.Options, toId));
            var before = _presenter.Shown.Count;
            await Run(to.CompleteUserCommand);
            await Until(() => _presenter.Shown.Count > before);
            return (review, (WorkflowViewModel)_presenter.Shown.Last());
        }

        [Fact]
        public async Task MemberTransfersBetweenOwnAccountsWithAMemoAndBothBalancesChange()
        {
            await SignIn();
            var dashboard = await Dashboard();
            decimal Available(string id) => ((Core.Models.API.Account.ShareInfo)dashboard.Accounts.OfType<AccountViewModel>().Single(r => r.AccountInfo.Id == id).AccountInfo).AvailableBalance;
            var (s70, s91) = (Available("S70"), Available("S91"));

            var (review, next) = await Choose("S70", "S91");
            var date = Assert.IsType<TransferDateViewModel>(next);
            Assert.Equal(DateTime.Today, date.SelectedDate);
            var amount = await Next<TransferAmountViewModel>(() => Run(date.CompleteUserCommand));
            amount.Value = 0m;
            Assert.False(amount.CompleteUserCommand.Enabled);
            amount.Value = s70 + 0.01m;
            Assert.False(amount.CompleteUserCommand.Enabled);
            amount.Value = 40m;
            await Run(amount.CompleteUserCommand);

            // Two deposit accounts: the review offers a memo.
            var memoRow = review.ReviewItems.OfType<ReviewTransferViewModel.MemoRowViewModel>().Single();
            var memo = await Next<TransferMemoViewModel>(() => review.RowSelectedCommand.Execute(memoRow));
            memo.Value = "Lunch money";
            await Run(memo.CompleteUserCommand);
            Assert.Equal("$40.00", review.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single().Value);
            Assert.Equal("Lunch money", review.ReviewItems.OfType<ReviewTransferViewModel.MemoRowViewModel>().Single().Value);

            var success = await Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("Transfer.SuccesMessage", success.Message);
            await Until(() => Available("S70") == s70 - 40m && Available("S91") == s91 + 40m);
            Assert.Contains((s91 + 40m).ToString("N2"), BalanceOf(dashboard, "S91"));
            var history = await Api.GetTransferHistory(default);
            Assert.Contains(history.Transfers, h => h.Amount == 40m && h.FromAccount.Contains("S70") && h.ToAccount.Contains("S91"));
        }
        [Fact]
        public async Task AFutureDateSchedulesTheTransferAndLeavesTheBalances()
        {
            await SignIn();
            var dashboard = await Dashboard();
            var s70 = BalanceOf(dashboard, "S70");
            var (review, next) = await Choose("S70", "S91");
            var date = Assert.IsType<TransferDateViewModel>(next);
            var day = DateTime.Today.AddDays(3);
            date.CalendarViewModel.SelectedDateChanged.Execute(new CalendarViewModel.DayViewModel(day));
            Assert.Equal(day, date.SelectedDate);
            var amount = await Next<TransferAmountViewModel>(() => Run(date.CompleteUserCommand));
            amount.Value = 15m;
            await Run(amount.CompleteUserCommand);

            var success = await Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("Transfer.SuccesMessagePosted", success.Message);
            var pending = await Api.GetPendingTransfers(default);
            Assert.Contains(pending.PendingTransfers, t => t.Amount == 15m && t.ScheduledDate.Date == day && t.SourceDescription.Contains("S70") && t.DestinationDescription.Contains("S91"));
            await Mvx.Resolve<IAccountsRepository>().UpdateAccounts();
            Assert.Equal(s70, BalanceOf(dashboard, "S70"));
        }

        [Fact]
        public async Task AnIraContributionOverTheYearsRoomIsRefusedAndOneWithinItIsMade()
        {
            await SignIn();
            var dashboard = await Dashboard();
            var s70 = await S70();
            var before = BalanceOf(dashboard, "S70");
            var (review, next) = await Choose("L30", "S70");
            // Prior-year contributions are offered until April only; then the member picks a year first.
            if (next is IRAContributionYearViewModel year)
            {
                year.CellSelectedCommand.Execute(year.Options[1]);
                next = await Next<TransferAmountViewModel>(() => Run(year.CompleteUserCommand));
            }
            else
                next = await Next<TransferAmountViewModel>(() => Run(Assert.IsType<TransferDateViewModel>(next).CompleteUserCommand));
            var amount = (TransferAmountViewModel)next;
            amount.Value = 6000.01m;
            await Run(amount.CompleteUserCommand);
            var alerts = Alerts();
            await Run(review.CompleteReviewUserCommand);
            Assert.Equal(alerts + 1, Alerts());
            Assert.Null(Shown<SuccessViewModel>());
            Assert.Equal(s70, await S70());

            var amountRow = review.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single();
            amount = await Next<TransferAmountViewModel>(() => review.RowSelectedCommand.Execute(amountRow));
            amount.Value = 100m;
            await Run(amount.CompleteUserCommand);
            await Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            await Until(() => BalanceOf(dashboard, "S70") != before);
            Assert.Equal(s70 + 100m, await S70());
        }

        [Fact]
        public async Task AScheduledTransferIsListedItsAmountUpdatedAndItIsDeleted()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<ManageScheduledTransfersViewModel>();
            var manage = Shown<ManageScheduledTransfersViewModel>();
            NameValueRowViewModel Row(ManageScheduledTransfersViewModel m) => m.PendingTransfers.SelectMany(s => s.Items)
                .SingleOrDefault(r => r.Name == "id_transfer_recurring_row_name:Checking - S10|Primary Savings - S01");
            var row = Row(manage);
            Assert.StartsWith("id_transfer_recurring_row_one_time:$50.00|", row.Value);

            var review = await Next<ReviewScheduledTransferViewModel>(() => manage.SelectionChangedCommand.Execute(row));
            var amountRow = review.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single();
            var update = await Next<UpdateTransferAmountViewModel>(() => review.RowSelectedCommand.Execute(amountRow));
            Assert.False(update.CompleteUserCommand.Enabled);
            update.Value = 75m;
            await Run(update.CompleteUserCommand);
            Assert.Equal("$75.00", amountRow.Value);
            manage = await Next<ManageScheduledTransfersViewModel>(() => Run(review.UpdateUserCommand));
            Assert.Equal(75m, (await Api.GetPendingTransfers(default)).PendingTransfers.Single(t => t.TransferID == "X7001").Amount);
            Assert.StartsWith("id_transfer_recurring_row_one_time:$75.00|", Row(manage).Value);

            review = await Next<ReviewScheduledTransferViewModel>(() => manage.SelectionChangedCommand.Execute(Row(manage)));
            var confirm = await Next<DeleteConfirmationDialogViewModel>(() => Run(review.DeleteUserCommand));
            confirm.DoConfirm();
            await Until(() => Row(manage) == null);
            Assert.DoesNotContain((await Api.GetPendingTransfers(default)).PendingTransfers, t => t.TransferID == "X7001");
        }

        [Fact]
        public async Task HistoryListsPastTransfersAFilterNarrowsItADetailShowsAndAnInquiryIsSent()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<TransferHistoryViewModel>();
            var history = Shown<TransferHistoryViewModel>();
            IEnumerable<TransferHistoryViewModel.TransferHistoryRowViewModel> Rows() => history.QueryTransfers.SelectMany(s => s.Items);
            await Until(() => Rows().Any(r => r.HistoryInfo.Id == "X6002"));
            Assert.Contains(Rows(), r => r.HistoryInfo.Id == "X6001" && r.Amount == "$200.00" && r.PayorName == "From Checking - S10");

            var filters = await Next<TransferHistoryFiltersViewModel>(() => Run(history.UpdateFilterUserCommand));
            filters.Last90DaysUserCommand.Action.Execute(null);
            filters.AmountRangeFromText = "150";
            filters.AmountRangeToText = "300";
            await Run(filters.UpdateFilterUserCommand);
            await Until(() => !Rows().Any(r => r.HistoryInfo.Id == "X6002"));
            Assert.All(Rows(), r => Assert.InRange(r.HistoryInfo.Amount, 150m, 300m));
            var row = Rows().Single(r => r.HistoryInfo.Id == "X6001");

            var detail = await Next<TransferHistoryDetailViewModel>(() => history.ItemSelectedCommand.Execute(row));
            Assert.Equal(new[] { "Checking - S10", "Primary Savings - S01", "X6001", "200.00", "Completed" },
                detail.TransferHistoryDetails.Skip(1).Select(d => d.Value));
            var inquiry = await Next<TransferHistoryInquiryViewModel>(() => detail.InquiryCommand.ExecuteAsync());
            Assert.False(inquiry.CompleteUserCommand.Enabled);
            inquiry.Value = "I did not make this transfer.";
            var success = await Next<SuccessViewModel>(() => Run(inquiry.CompleteUserCommand));
            Assert.Equal("TransferInquirySentSuccessMessage", success.Message);
        }

        /// <summary>Manage accounts, add account, type chosen, disclaimer agreed: the routing number step.</summary>
        async Task<(ReviewAddTransferViewModel review, BankRoutingNumberViewModel routing)> Routing()
        {
            await Mvx.Resolve<IMvxNavigationService>().Navigate<TransferAccountsViewModel>();
            var accounts = Shown<TransferAccountsViewModel>();
            var review = await Next<ReviewAddTransferViewModel>(() => Run(accounts.AddTransferAccountUserCommand));
            var type = await Next<TypeOfAccountViewModel>(() => review.ShowTypeOfAccountCommand.ExecuteAsync());
            type.CellSelectedCommand.Execute(type.Options[0]);
            var disclaimer = await Next<ExternalTransferAccountDisclaimerViewModel>(() => Run(type.CompleteUserCommand));
            var routing = await Next<BankRoutingNumberViewModel>(() => Run(disclaimer.AgreeUserCommand));
            return (review, routing);
        }

        [Fact]
        public async Task MemberAddsAnExternalAccountThatWaitsForItsTrialDeposits()
        {
            await SignIn();
            var (review, routing) = await Routing();
            routing.Value = "033000035";
            await Until(() => routing.Hint == "Demo Federal Credit Union" && routing.CompleteUserCommand.Enabled);
            var number = await Next<BankAccountNumberViewModel>(() => Run(routing.CompleteUserCommand));
            number.Value = "55512345";
            await Run(number.CompleteUserCommand);
            var nicknameRow = (NameValueRowViewModel)review.TransferInfo[(int)ReviewAddTransferViewModel.RowType.Nickname];
            var nickname = await Next<TransferAccountNicknameViewModel>(() => review.RowSelectedCommand.Execute(nicknameRow));
            nickname.Value = "Demo checking";
            await Run(nickname.CompleteUserCommand);
            Assert.Equal(new[] { "lbl_checking", "033000035", "Demo Federal Credit Union", "55512345", "Demo checking" },
                review.TransferInfo.Cast<NameValueRowViewModel>().Select(r => r.Value));

            var success = await Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("lbl_request_submitted_successfully", success.Message);
            var added = (await Api.GetTransferPayees(default)).Accounts.Single(p => p.AccountNumber == "55512345");
            Assert.Equal(("033000035", "Demo checking", Core.Models.API.Transfer.GetTransferPayee.PayeeStatus.INPROCESS), (added.RoutingNumber, added.AccountNickName, added.PayeeStatus));
        }

        [Theory]
        [InlineData("123456789")]   // fails the ABA checksum
        [InlineData("021000021")]   // passes it, but no institution the bank knows
        public async Task ABadRoutingNumberIsRefusedByTheServer(string routingNumber)
        {
            await SignIn();
            var (_, routing) = await Routing();
            var alerts = Alerts();
            routing.Value = routingNumber;
            await Until(() => Alerts() > alerts);
            Assert.False(routing.CompleteUserCommand.Enabled);
            Assert.Equal("InvalidRouting", routing.Hint);
            Assert.Null(AddTransferAccountContainer.Current.RoutingNumber);
        }

        [Fact]
        public async Task AWrongTrialDepositIsRefusedAndTheRightOneConfirmsTheAccount()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<TransferAccountsViewModel>();
            var accounts = Shown<TransferAccountsViewModel>();
            var row = accounts.Accounts.SelectMany(s => s.Items).Single(r => r.PayeeInfo.PayeeId == "P502");
            Assert.Equal(Image.BulletError, row.AccessoryImage);
            var manage = await Next<ManageTransferAccountViewModel>(() => accounts.AccountSelectedCommand.Execute(row));
            Assert.True(manage.DeleteAccountUserCommand.Hidden);
            var confirm = await Next<ConfirmDepositViewModel>(() => Run(manage.ConfirmAccountUserCommand));

            confirm.Value = 0.50m;
            var alerts = Alerts();
            await Run(confirm.CompleteUserCommand);
            Assert.Equal(alerts + 1, Alerts());
            Assert.Null(Shown<SuccessViewModel>());
            confirm.Value = 0.34m;
            var success = await Next<SuccessViewModel>(() => Run(confirm.CompleteUserCommand));
            Assert.Equal("CONFIRM_DEPOSIT_SUCCESS_TITLE", success.Message);
            Assert.Equal(Core.Models.API.Transfer.GetTransferPayee.PayeeStatus.ACTIVE,
                (await Api.GetTransferPayees(default)).Accounts.Single(p => p.PayeeId == "P502").PayeeStatus);
        }

        [Fact]
        public async Task MemberDeletesAndReaddsAnotherMemberThenTransfersToTheirChecking()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<TransferAccountsViewModel>();
            var accounts = Shown<TransferAccountsViewModel>();
            var row = accounts.Accounts.SelectMany(s => s.Items).Single(r => r.PayeeInfo.AccountNumber == "1000456");
            var manage = await Next<ManageTransferAccountViewModel>(() => accounts.AccountSelectedCommand.Execute(row));
            var confirm = await Next<DeleteConfirmationDialogViewModel>(() => Run(manage.DeleteAccountUserCommand));
            confirm.DoConfirm();
            await Until(() => !Api.GetTransferPayees(default).Result.Accounts.Any(p => p.AccountNumber == "1000456"));

            var review = await Next<ReviewAddTransferViewModel>(() => Run(accounts.AddTransferAccountUserCommand));
            var type = await Next<TypeOfAccountViewModel>(() => review.ShowTypeOfAccountCommand.ExecuteAsync());
            type.CellSelectedCommand.Execute(type.Options.Single(o => o.AccountType == Core.Models.AccountType.AldevoMember));
            var number = await Next<MembershipAccountNumberViewModel>(() => Run(type.CompleteUserCommand));
            number.Value = "1000456";
            var lastName = await Next<LastNameViewModel>(() => Run(number.CompleteUserCommand));
            lastName.Value = "Roe";
            await Run(lastName.CompleteUserCommand);
            Assert.Equal(new[] { "lbl_aldevo_member", "1000456", "Roe" }, review.TransferInfo.Cast<NameValueRowViewModel>().Select(r => r.Value));
            await Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            var payee = (await Api.GetTransferPayees(default)).Accounts.Single(p => p.AccountNumber == "1000456");

            var (transfer, next) = await Choose("S70", payee.PayeeId);
            var member = Assert.IsType<TransferToMemberViewModel>(next);
            member.CellSelectedCommand.Execute(member.Options.Single(o => o.TransferAccountInfo.AccountId == "S10"));
            var amount = await Next<TransferAmountViewModel>(() => Run(member.CompleteUserCommand));
            amount.Value = 25m;
            await Run(amount.CompleteUserCommand);
            await Next<SuccessViewModel>(() => Run(transfer.CompleteReviewUserCommand));
            Assert.Contains((await Api.GetTransferHistory(default)).Transfers, h => h.Amount == 25m && h.ToAccount == "John Roe - S10");
        }
    }
}
