using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using SelvaVan.Core;
using SelvaVan.Core.Models.API.SecureMessaging;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Services.Location;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Login;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>Issue 12: the message center (inbox, read, delete), compose, and help (landing, detail, links, call).</summary>
    [Collection(BankServerCollection.Name)]
    public class MessagesTests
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

        /// <summary>Records the phone numbers dialled and the mails opened.</summary>
        public class Links : DispatchProxy
        {
            public readonly List<(string Name, object[] Args)> Calls = new List<(string, object[])>();
            protected override object Invoke(MethodInfo method, object[] args)
            {
                lock (Calls) Calls.Add((method.Name, args));
                return method.ReturnType == typeof(Task) ? Task.CompletedTask : null;
            }
        }

        readonly Presenter _presenter = new Presenter();
        readonly Links _links;

        public MessagesTests()
        {
            // TimeoutService keeps its timer in a static field: a timer left by an earlier start makes the new service's
            // StopTimer fail (its completion source is still null), so the one left over is dropped first.
            var timer = typeof(TimeoutService).GetField("_timer", BindingFlags.NonPublic | BindingFlags.Static);
            ((IDisposable)timer.GetValue(null))?.Dispose();
            timer.SetValue(null, null);
            MvxSimpleIoCContainer.Initialize();
            Cheesebaron.MvxPlugins.Settings.PluginLoader.Instance.EnsureLoaded();
            MvvmCross.Plugins.Messenger.PluginLoader.Instance.EnsureLoaded();
            var device = new Device();
            Mvx.RegisterSingleton<ISecureStorageService>(device);
            Mvx.RegisterSingleton<IPlatformInfoService>(device);
            Mvx.RegisterSingleton<INetworkService>(device);
            Mvx.RegisterSingleton<IStringsService>(device);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IAlertService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IBackgroundService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IAnalyticsService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IToastService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IBalloonService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<IFingerprintService>.Create().Item1);
            Mvx.RegisterSingleton(AppStartTests.Recorder<ILocationPermissionService>.Create().Item1);
            var links = DispatchProxy.Create<IExternalLinkService, Links>();
            _links = (Links)(object)links;
            Mvx.RegisterSingleton(links);
            Mvx.RegisterSingleton<IMvxViewPresenter>(_presenter);
            Mvx.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            new Application().Initialize();
            // The login screen watches the location; the platform's watcher is not here.
            Mvx.RegisterSingleton(AppStartTests.Recorder<ILocationService>.Create().Item1);
            device.Put("UniqueDeviceId", Guid.NewGuid().ToString());
        }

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
            Assert.True(signIn.IsSuccess, signIn.ErrorMessage);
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

        async Task<T> ShownAfter<T>(Action action) where T : class
        {
            var before = Shown<T>();
            action();
            await Until(() => Shown<T>() != null && Shown<T>() != before);
            return Shown<T>();
        }

        /// <summary>The member's active messages as the server keeps them.</summary>
        static async Task<List<SecureMessageInfo>> ServerMessages()
        {
            var result = await Load.Get().Call(Mvx.Resolve<ISecureMessagesService>().RetrieveMessages, (string)null);
            Assert.True(result.IsSuccess, result.ErrorMessage);
            return result.Value.Info.ToList();
        }

        /// <summary>The dashboard, then its message button: the container shows the landing once its view appears.</summary>
        async Task<(DashboardViewModel, MessageCenterLandingViewModel)> Inbox()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<DashboardViewModel>();
            var dashboard = Shown<DashboardViewModel>();
            var container = await ShownAfter<MessagesContainerViewModel>(() => dashboard.MessageButtonAction.Action.Execute(null));
            var landing = await ShownAfter<MessageCenterLandingViewModel>(container.ViewAppeared);
            await Until(() => !landing.IsLoading && landing.Sections.Count > 0);
            return (dashboard, landing);
        }

        static ThreadViewModel Thread(MessageCenterLandingViewModel landing, string subject) =>
            landing.Sections.SelectMany(s => s.Items).SingleOrDefault(t => t.Subject == subject);

        #endregion

        [Fact]
        public async Task InboxListsThreadsByUnreadOpeningMarksReadAndDeletingRemovesTheThread()
        {
            var (dashboard, landing) = await Inbox();

            // The badge and the "new" section show the unread notice; the answered question is an old thread of two.
            Assert.Equal(1, dashboard.MessageCount);
            Assert.Equal("1", dashboard.MessageButtonAction.Title);
            Assert.Equal("New_Messages", landing.Sections[0].Name);
            var notice = Thread(landing, "Holiday hours");
            Assert.True(notice.ContainsUnread);
            Assert.Contains(notice, landing.Sections[0].Items);
            var loan = Thread(landing, "Auto loan payoff");
            Assert.False(loan.ContainsUnread);
            Assert.Equal(new[] { 302, 303 }, loan.Messages.Select(m => m.MessageID));
            Assert.Equal(MessageInitiation.CUSTOMER, loan.Messages[0].Initiation);

            // Opening the notice shows its detail and marks it read at the server: the badge clears.
            landing.ThreadSelectedCommand.Execute(notice);
            await Until(() => Shown<MessageCenterDetailViewModel>() != null);
            var detail = Shown<MessageCenterDetailViewModel>();
            Assert.Same(notice, detail.Thread);
            Assert.Equal("Holiday hours", detail.Title);
            await Until(() => !notice.ContainsUnread && dashboard.MessageCount == 0);
            Assert.Equal("", dashboard.MessageButtonAction.Title);
            Assert.True((await ServerMessages()).Single(m => m.Id == 301).IsRead);

            // Swiping it away takes it off the list; once the undo time is over it is deleted at the server.
            landing.RequestDeleteThread(notice);
            Assert.Null(Thread(landing, "Holiday hours"));
            landing.PerformThreadDeletion();
            await Until(() => !ServerMessages().Result.Any(m => m.Id == 301));
        }

        [Fact]
        public async Task UndoPutsTheThreadBackAndNothingIsDeleted()
        {
            var (_, landing) = await Inbox();
            var loan = Thread(landing, "Auto loan payoff");

            landing.RequestDeleteThread(loan);
            Assert.Null(Thread(landing, "Auto loan payoff"));
            landing.UndoDeleteThread();
            landing.UndoDeleteThread();
            landing.PerformThreadDeletion();

            Assert.Same(loan, Thread(landing, "Auto loan payoff"));
            Assert.Equal(2, (await ServerMessages()).Count(m => m.ThreadId == 302));
        }

        [Fact]
        public async Task AComposedMessageIsSentStoredAndShownInTheInbox()
        {
            var (_, landing) = await Inbox();

            // Category: the server's categories, its default preselected; the member picks another.
            var categories = await ShownAfter<MessageCategorySelectionViewModel>(() => landing.PrimaryUserCommand.Action.Execute(null));
            Assert.Equal(new[] { "General", "Loan questions", "Contact information" }, categories.Options.Take(3).Select(o => o.Description));
            Assert.True(categories.Options[0].Selected && categories.CompleteUserCommand.Enabled);
            categories.CellSelectedCommand.Execute(categories.Options.Single(o => o.Description == "Contact information"));
            Assert.False(categories.Options[0].Selected);

            var subject = await ShownAfter<MessageSubjectViewModel>(() => categories.CompleteUserCommand.Action.Execute(null));
            subject.Value = "New mailing address";
            Assert.StartsWith("71 ", subject.Hint);
            var body = await ShownAfter<MessageBodyViewModel>(() => subject.CompleteUserCommand.Action.Execute(null));
            body.Value = "I moved to 12 Elm St.";
            await ShownAfter<SuccessViewModel>(() => body.CompleteUserCommand.Action.Execute(null));

            var stored = (await ServerMessages()).Single(m => m.Subject == "New mailing address");
            Assert.Equal(MessageCategoryTypes.CONTACT, stored.CategoryType);
            Assert.StartsWith("I moved to 12 Elm St.\n\n---\nSelvaVan.Tests", stored.Body);
            await Until(() => Thread(landing, "New mailing address") != null);
            Assert.False(Thread(landing, "New mailing address").ContainsUnread);
        }

        [Fact]
        public async Task AnEmptySubjectOrBodyCannotBeSent()
        {
            await SignIn();
            await Mvx.Resolve<IMvxNavigationService>().Navigate<MessageSubjectViewModel, MessageComposeParameters>(
                new MessageComposeParameters(null, null, new MessageCategoryRowViewModel { Type = MessageCategoryTypes.GENERAL, Description = "General" }));
            var subject = Shown<MessageSubjectViewModel>();
            Assert.False(subject.CompleteUserCommand.Enabled);
            subject.Value = "Hello";
            Assert.True(subject.CompleteUserCommand.Enabled);
            subject.Value = "";
            Assert.False(subject.CompleteUserCommand.Enabled);

            subject.Value = "Hello";
            var body = await ShownAfter<MessageBodyViewModel>(() => subject.CompleteUserCommand.Action.Execute(null));
            Assert.False(body.CompleteUserCommand.Enabled);
            body.Value = "x";
            Assert.True(body.CompleteUserCommand.Enabled);
            body.Value = "";
            Assert.False(body.CompleteUserCommand.Enabled);
        }

        [Fact]
        public async Task HelpFromLoginListsTheServersSectionsAndOpensAnAnswer()
        {
            await Mvx.Resolve<IMvxNavigationService>().Navigate<LoginViewModel>();
            var login = Shown<LoginViewModel>();

            var help = await ShownAfter<HelpViewModel>(() => login.ShowHelpCommand.Execute(null));
            var landing = await ShownAfter<HelpLandingViewModel>(() => help.ShowHelpLandingCommand.Execute(null));
            Assert.Equal(HelpLandingViewModel.State.CompletedLoading, landing.LoadingState);
            Assert.Equal(new[] { "Depositing checks", "Getting into your accounts", "Moving money", "Paying bills" },
                landing.QuerySections.Select(s => s.Name));

            landing.QueryString = "limit";
            Assert.Equal("Depositing checks", landing.QuerySections.Single().Name);
            var detail = await ShownAfter<HelpDetailViewModel>(() => landing.HelpSelectedCommand.Execute(landing.QuerySections[0].Items[0]));
            Assert.Equal("What is my limit?", detail.Question);
            Assert.Equal("You can deposit up to $5,000 a day.", detail.Answer);
            Assert.Equal("Depositing checks", detail.Title);

            help.CloseCommand.Execute(null);
            await Until(() => _presenter.Closed.Contains(help));
        }

        [Fact]
        public async Task AScreensHelpKeyPutsItsSectionFirst()
        {
            await Mvx.Resolve<IMvxNavigationService>().Navigate<HelpLandingViewModel, HelpLandingViewParameters>(
                new HelpLandingViewParameters(Core.Constants.HelpSectionKeys.Transfers));
            var landing = Shown<HelpLandingViewModel>();
            Assert.Equal(new[] { "Moving money", "Depositing checks", "Getting into your accounts", "Paying bills" },
                landing.HelpQASections.Select(s => s.Name));
        }

        [Fact]
        public async Task LoginsLinksOpenInTheWebViewFromTheServersUrls()
        {
            await Mvx.Resolve<IMvxNavigationService>().Navigate<LoginViewModel>();
            var login = Shown<LoginViewModel>();
            Assert.True(login.LegalUserCommand.Enabled);

            var web = await ShownAfter<WebViewModel>(() => login.LegalUserCommand.Action.Execute(null));
            Assert.Equal("https://selvavan.example/legal", web.Url);
            Assert.Equal("LoginScreen_LegalButtonLabel", web.Title);
            web.CloseCommand.Execute(null);
            await Until(() => _presenter.Closed.Contains(web));

            web = await ShownAfter<WebViewModel>(() => login.AccessibilityUserCommand.Action.Execute(null));
            Assert.Equal("https://selvavan.example/accessibility", web.Url);
        }

        [Fact]
        public async Task TheCallDialogDialsTheConfiguredNumber()
        {
            var numbers = await Load.Get().Call(Mvx.Resolve<IConfigurationRepository>().GetPhoneNumber, false);
            Assert.True(numbers.IsSuccess, numbers.ErrorMessage);
            await Mvx.Resolve<IMvxNavigationService>().Navigate<CallDialogViewModel, CallDialogParameters>(new CallDialogParameters(numbers.Value.CustomerCare));
            var dialog = Shown<CallDialogViewModel>();
            Assert.Equal("(555) 010-0199", dialog.PhoneNumber);

            dialog.ActionCommand.Action.Execute(null);
            await Until(() => _links.Calls.Any(c => c.Name == nameof(IExternalLinkService.CallPhoneNumber)));
            Assert.Equal("(555) 010-0199", _links.Calls.Single(c => c.Name == nameof(IExternalLinkService.CallPhoneNumber)).Args[0]);
        }
    }
}
