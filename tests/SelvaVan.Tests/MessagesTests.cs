/*
 * Exercises the message center, message composing, help and the login links through the view
 * models and the Android host layer, checking jdoe's messages as the bank server stores them.
 * Inbox signs in and opens the inbox; Thread finds a thread by subject across sections;
 * InboxFragment reaches the Android fragment so swipes and the undo snackbar run as on a device.
 * Shown is redefined to wait for a screen, because a workflow's host view model shows after its
 * fragment's. ServerMessages copies the member's active messages under a lock on the server state.
 */
using System.Linq;
using Android.Support.Design.Widget;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core.Models.API.SecureMessaging;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Fragments.MessageCenter;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>
    /// The message center (inbox, read, delete), compose, and help (landing, detail, links, call). The member
    /// jdoe (stubs/BankServer/data.json) has an unread notice "Holiday hours" (301) and an answered question "Auto loan
    /// payoff" (302, 303); only the first test here reads or deletes 301.
    /// </summary>
    [Collection(BankServerCollection.Name)]
    public class MessagesTests : AppTest
    {
        public MessagesTests(BankServerFixture server) : base(server) { }

        /// <summary>The dashboard's message button: the container, then the inbox loaded into it.</summary>
        (DashboardViewModel, MessageCenterLandingViewModel) Inbox()
        {
            var dashboard = SignInToDashboard();
            Run(dashboard.MessageButtonAction);
            var landing = WaitFor<MessageCenterLandingViewModel>();
            // Waits for loading to end and at least one section, since Thread searches sections
            // and would find nothing before they load.
            WaitFor(() => !landing.IsLoading && landing.Sections.Count > 0, "the threads");
            return (dashboard, landing);
        }

        /// <summary>
        /// SingleOrDefault returns null once a thread is gone, which the deletion checks rely on;
        /// it throws if two threads share a subject.
        /// </summary>
        static ThreadViewModel Thread(MessageCenterLandingViewModel landing, string subject) =>
            landing.Sections.SelectMany(s => s.Items).SingleOrDefault(t => t.Subject == subject);

        /// <summary>The inbox fragment, whose swipe handler stages a deletion and shows the undo snackbar.</summary>
        MessageCenterLandingFragment InboxFragment() =>
            Android.App.ActivityHost.Activities.OfType<Droid.Activities.MessageCenter.MessagesContainerActivity>().Last()
                .SupportFragmentManager.FindFragmentById(Droid.Resource.Id.message_center_content_frame) as MessageCenterLandingFragment;

        /// <summary>
        /// A screen shown in a workflow's host activity: the fragment's view model is shown before the host activity
        /// starts, so the host's view model is the one on screen.
        /// </summary>
        T Shown<T>() where T : class, IMvxViewModel
        {
            WaitFor(() => Screens.OfType<T>().Any(), typeof(T).Name);
            // Last picks the most recently shown screen of that type when several are open.
            return Screens.OfType<T>().Last();
        }

        /// <summary>
        /// The shared list is locked while read; Last throws if no snackbar has been shown.
        /// </summary>
        static Snackbar LastSnackbar { get { lock (Snackbar.Shown) return Snackbar.Shown.Last(); } }

        /// <summary>jdoe's active messages as the server keeps them.</summary>
        System.Collections.Generic.List<SecureMessageInfo> ServerMessages()
        {
            var state = (BankServer.State)Server.Server.Services.GetService(typeof(BankServer.State));
            // ToList copies the messages while the lock is held, so callers enumerate a snapshot
            // rather than the server's live list.
            lock (state) return state.FindMember("jdoe").Messages.Where(m => m.MessageStatus == MessageStatus.ACTIVE).ToList();
        }

        [Fact]
        public void TheInboxShowsTheUnreadNoticeOpeningMarksItReadAndASwipeDeletesIt()
        {
            var (dashboard, landing) = Inbox();
            // The badge shows the unread count as text: one unread notice reads "1".
            Assert.Equal("1", dashboard.MessageButtonAction.Title);
            Assert.Equal("New_Messages", landing.Sections[0].Name);
            var notice = Thread(landing, "Holiday hours");
            Assert.True(notice.ContainsUnread);
            Assert.Contains(notice, landing.Sections[0].Items);
            // The answered question is one thread holding both messages in order.
            Assert.Equal(new[] { 302, 303 }, Thread(landing, "Auto loan payoff").Messages.Select(m => m.MessageID));

            // Opening a read thread leaves the badge as the server last said.
            Run(landing.ThreadSelectedCommand, Thread(landing, "Auto loan payoff"));
            WaitFor(() => (Screen as MessageCenterDetailViewModel)?.Title == "Auto loan payoff", "the read thread");
            // Settle lets pending work finish, so a badge change caused by opening a read thread
            // would already show here.
            Settle();
            Assert.Equal("1", dashboard.MessageButtonAction.Title);

            Run(landing.ThreadSelectedCommand, notice);
            WaitFor(() => (Screen as MessageCenterDetailViewModel)?.Title == "Holiday hours", "the notice");
            // Opening the unread notice clears the badge to an empty title once nothing is unread.
            WaitFor(() => !notice.ContainsUnread && dashboard.MessageButtonAction.Title == "", "the badge cleared");
            // The read flag must reach the server, not only the view model.
            Assert.True(ServerMessages().Single(m => m.Id == 301).IsRead);

            // The swipe: off the list at once; deleted at the server when the undo snackbar times out.
            InboxFragment().ItemDismissRequested(notice);
            // The swipe removes the thread from the list at once, before any server call.
            Assert.Null(Thread(landing, "Holiday hours"));
            // Simulating the snackbar's timeout commits the staged deletion.
            LastSnackbar.Timeout();
            // Awaited because the delete request to the server completes asynchronously.
            WaitFor(() => !ServerMessages().Any(m => m.Id == 301), "the notice deleted at the server");
        }

        [Fact]
        public void UndoOnTheSnackbarPutsTheThreadBack()
        {
            var (_, landing) = Inbox();
            var loan = Thread(landing, "Auto loan payoff");
            InboxFragment().ItemDismissRequested(loan);
            Assert.Null(Thread(landing, "Auto loan payoff"));
            // Performing the snackbar's action undoes the staged deletion.
            LastSnackbar.PerformAction();
            Settle();
            // The same instance returns, and the server still holds both messages of the thread.
            Assert.Same(loan, Thread(landing, "Auto loan payoff"));
            Assert.Equal(2, ServerMessages().Count(m => m.ThreadId == 302));
        }

        [Fact]
        public void AComposedMessageIsSentStoredAndShownInTheInbox()
        {
            var (_, landing) = Inbox();
            Run(landing.PrimaryUserCommand);
            var categories = Shown<MessageCategorySelectionViewModel>();
            Assert.Equal(new[] { "General", "Loan questions", "Contact information" }, categories.Options.Take(3).Select(o => o.Description));
            // The first category is selected by default.
            Assert.True(categories.Options[0].Selected);
            Run(categories.CellSelectedCommand, categories.Options.Single(o => o.Description == "Contact information"));
            Run(categories.CompleteUserCommand);

            // An empty subject or body cannot go on.
            var subject = WaitFor<MessageSubjectViewModel>();
            // Disabled while the subject is empty.
            Assert.False(subject.CompleteUserCommand.Enabled);
            subject.Value = "New mailing address";
            Run(subject.CompleteUserCommand);
            var body = WaitFor<MessageBodyViewModel>();
            Assert.False(body.CompleteUserCommand.Enabled);
            body.Value = "I moved to 12 Elm St.";
            Run(body.CompleteUserCommand);
            WaitFor(() => Shown<SuccessViewModel>() != null, "the success screen");

            // Single also proves the message was stored exactly once.
            var stored = ServerMessages().Single(m => m.Subject == "New mailing address");
            Assert.Equal(MessageCategoryTypes.CONTACT, stored.CategoryType);
            // StartsWith allows the server to append text after the typed body.
            Assert.StartsWith("I moved to 12 Elm St.", stored.Body);
            // The inbox refreshes after sending and lists the new thread.
            WaitFor(() => Thread(landing, "New mailing address") != null, "the sent message in the inbox");
        }

        [Fact]
        public void HelpFromLoginListsTheServersSectionsSearchesAndOpensAnAnswer()
        {
            var login = Assert.IsType<LoginViewModel>(StartApp());
            Run(login.ShowHelpCommand);
            var landing = WaitFor<HelpLandingViewModel>();
            WaitFor(() => landing.LoadingState == HelpLandingViewModel.State.CompletedLoading, "the help content");
            Assert.Equal(new[] { "Depositing checks", "Getting into your accounts", "Getting started with bill pay", "Moving money", "Paying bills" },
                landing.QuerySections.Select(s => s.Name));

            landing.QueryString = "limit";
            // The query narrows the sections to the one whose answers match.
            Assert.Equal("Depositing checks", landing.QuerySections.Single().Name);
            Run(landing.HelpSelectedCommand, landing.QuerySections[0].Items[0]);
            var detail = WaitFor<HelpDetailViewModel>();
            Assert.Equal("What is my limit?", detail.Question);
            Assert.Equal("You can deposit up to $5,000 a day.", detail.Answer);
        }

        [Fact]
        public void OnATabletHelpOpensTheFirstAnswerOnceTheSectionsLoad()
        {
            var login = Assert.IsType<LoginViewModel>(StartApp());
            // The shared resource table is locked while changed, and the finally block restores it
            // so later tests get the phone layout.
            lock (Android.Content.Res.Resources.Values) Android.Content.Res.Resources.Values[Droid.Resource.Boolean.isTablet] = true;
            try
            {
                Run(login.ShowHelpCommand);
                Assert.Equal("What is my limit?", WaitFor<HelpDetailViewModel>().Question);
            }
            finally
            {
                lock (Android.Content.Res.Resources.Values) Android.Content.Res.Resources.Values[Droid.Resource.Boolean.isTablet] = false;
            }
        }

        [Theory]
        [InlineData(1, new[] { "Moving money", "Depositing checks", "Getting into your accounts", "Getting started with bill pay", "Paying bills" })]
        [InlineData(2, new[] { "Getting started with bill pay", "Depositing checks", "Getting into your accounts", "Moving money", "Paying bills" })]
        public void AScreensHelpPutsItsSectionFirst(int tab, string[] sections)
        {
            // The transfers or bill pay tab, then the dashboard's help button.
            var dashboard = SignInToDashboard();
            // Switching the pager tab before pressing help makes the help screen put that tab's
            // section first: tab 1 leads with Moving money, tab 2 with bill pay.
            Android.App.ActivityHost.Activities.OfType<Droid.Activities.Dashboard.DashboardActivity>().Single(a => !a.IsFinishing)
                .FindViewById<Android.Support.V4.View.ViewPager>(Droid.Resource.Id.view_pager).CurrentItem = tab;
            Run(dashboard.HelpButtonAction);
            var landing = WaitFor<HelpLandingViewModel>();
            WaitFor(() => landing.LoadingState == HelpLandingViewModel.State.CompletedLoading, "the help content");
            Assert.Equal(sections, landing.HelpQASections.Select(s => s.Name));
        }

        [Fact]
        public void LoginsLegalAndAccessibilityLinksOpenTheServersUrls()
        {
            var login = Assert.IsType<LoginViewModel>(StartApp());
            // The links stay disabled until the server's URLs have loaded.
            WaitFor(() => login.LegalUserCommand.Enabled, "the links loaded");
            Run(login.LegalUserCommand);
            Assert.Equal("https://selvavan.example/legal", WaitFor<WebViewModel>().Url);
            Run(login.AccessibilityUserCommand);
            // The accessibility page opens while the legal page is on screen, so the wait matches
            // the shown screen by its URL.
            WaitFor(() => (Screen as WebViewModel)?.Url == "https://selvavan.example/accessibility", "the accessibility page");
        }
    }
}
