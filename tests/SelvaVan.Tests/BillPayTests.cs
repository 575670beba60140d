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
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.BillPay.PendingPayments;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>Issue 10: bill pay — pay a bill, payees, pending payments, payment history.</summary>
    [Collection(BankServerCollection.Name)]
    public class BillPayTests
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
            public string LocalizedString(string key, params object[] args) => key;
        }

        readonly Presenter _presenter = new Presenter();
        readonly AppStartTests.Recorder<IAlertService> _alerts;

        public BillPayTests()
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
            Mvx.RegisterSingleton(AppStartTests.Recorder<IExternalLinkService>.Create().Item1);
            Mvx.RegisterSingleton<IMvxViewPresenter>(_presenter);
            Mvx.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            new Application().Initialize();
            device.Put("UniqueDeviceId", Guid.NewGuid().ToString());
        }

        /// <summary>Signs in as the seeded member: password, the one-time code, e-sign.</summary>
        static string _token;

        /// <summary>Signs in once for the class; later tests keep that session's token.</summary>
        static async Task SignIn()
        {
            var login = Mvx.Resolve<ILoginService>();
            var storage = Mvx.Resolve<ISecureStorageService>();
            // What AuthenticationCodeViewModel marks on a valid code.
            Mvx.Resolve<ISessionRepository>().CurrentAccessLevel = AccessLevel.Active;
            if (_token != null)
            {
                await storage.Put(AldevoStorageKeys.BearerToken, _token);
                return;
            }
            var deviceId = await storage.Get("UniqueDeviceId");
            var signIn = await Load.Post(new Core.Models.API.Login.Request
            {
                Username = "jdoe", Password = "Passw0rd!", ClientSystemId = deviceId, Source = "native",
                UserClientSystemInfo = new Core.Models.API.Login.Request.UserClientSystemInfoStruct { Platform = "Android", UniqueID = deviceId }
            }).Call(login.LoginV3);
            Assert.True(signIn.IsSuccess, signIn.ErrorMessage);
            await storage.Put(AldevoStorageKeys.BearerToken, _token = signIn.Value.LoginInfo.Token);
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

        
        #endregion

        async Task<BillPayLandingViewModel> Landing()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<BillPayLandingViewModel>();
            var landing = Shown<BillPayLandingViewModel>();
            landing.ViewAppearing();
            await Until(() => landing.PrimaryUserCommand != null && landing.UserCommands.Count == 3);
            return landing;
        }

        static async Task Run(UserCommand command)
        {
            Assert.True(command.Enabled, command.Title);
            await ((IMvxAsyncCommand)command.Action).ExecuteAsync();
        }

        async Task<T> Next<T>(Func<Task> act) where T : class
        {
            var before = Shown<T>();
            await act();
            await Until(() => Shown<T>() != null && Shown<T>() != before);
            return Shown<T>();
        }

        /// <summary>From the landing through from, to, date (chosen by <paramref name="pick"/>) and amount to the review.</summary>
        async Task<(ReviewPayBillViewModel review, PaymentDateViewModel date)> ToReview(Action<PaymentDateViewModel> pick, decimal value)
        {
            var landing = await Landing();
            var review = await Next<ReviewPayBillViewModel>(() => Run(landing.PrimaryUserCommand));
            var from = await Next<PayFromViewModel>(() => review.ShowBillPayCommand.ExecuteAsync());
            await Until(() => from.Options.Count > 0);
            from.CellSelectedCommand.Execute(from.Options.Single(o => o.AccountFrom.AccountId == "S10"));
            var to = await Next<PayToViewModel>(() => Run(from.CompleteUserCommand));
            await Until(() => to.Options.Count > 0);
            to.CellSelectedCommand.Execute(to.Options.Single(o => o.Payee.PayeeId == "B802"));
            var date = await Next<PaymentDateViewModel>(() => Run(to.CompleteUserCommand));

            // The server's bill-pay dates: no weekend, no holiday; the calendar shows its months.
            Assert.NotEmpty(date.CalendarViewModel.Months);
            Assert.NotEqual(DayOfWeek.Saturday, date.SelectedDate.DayOfWeek);
            Assert.NotEqual(DayOfWeek.Sunday, date.SelectedDate.DayOfWeek);
            pick?.Invoke(date);
            var amount = await Next<PayAmountViewModel>(() => Run(date.CompleteUserCommand));
            amount.Value = 0m;
            Assert.False(amount.CompleteUserCommand.Enabled);
            amount.Value = value;
            await Run(amount.CompleteUserCommand);
            return (review, date);
        }

        [Fact]
        public async Task MemberPaysABillAndItIsListedAsPending()
        {
            var (review, date) = await ToReview(null, 57.25m);
            var payDate = date.SelectedDate;

            Assert.False(review.CompleteReviewUserCommand.Hidden);
            await Until(() => review.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Any());
            Assert.Equal("$57.25", review.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Single().Value);
            var success = await Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("SuccessSubmitMessage", success.Message);

            var pending = await Next<PendingPaymentsViewModel>(() => Mvx.Resolve<IMvxNavigationService>().Navigate<PendingPaymentsViewModel>());
            var row = pending.Rows.Single(r => r.PendingPayment.Amount == 57.25m && r.PendingPayment.ToPayeeId == "B802");
            Assert.Equal(payDate, row.PendingPayment.WithdrawDate.Date);
            Assert.Equal("S10", row.PendingPayment.FromAccount);
        }

        [Fact]
        public async Task APaymentDateTheServerDoesNotAllowIsRefusedAndTheReviewStaysOpen()
        {
            var saturday = DateTime.Today.AddDays(((int)DayOfWeek.Saturday - (int)DateTime.Today.DayOfWeek + 7) % 7 + 7);
            var (review, _) = await ToReview(date => date.CalendarViewModel.SelectedDateChanged.Execute(new CalendarViewModel.DayViewModel(saturday)), 12.34m);

            await Run(review.CompleteReviewUserCommand);

            Assert.Null(Shown<SuccessViewModel>());
            Assert.True(review.CompleteReviewUserCommand.Enabled);
            Assert.Contains(_alerts.Calls, c => c.Name.StartsWith("Alert"));
            var pending = await Mvx.Resolve<Core.Services.IPendingPaymentsRepository>().FetchPendingPayments(true, default);
            Assert.DoesNotContain(pending.PendingPayments, p => p.Amount == 12.34m);
        }
    }
}
