/*
 * End-to-end tests drive the app's Android account screens against a shared bank server fixture.
 * They sign one seeded member in through the real screens and then act through view-model
 * commands, fragments and the recycler's touch helper. The helpers build on each other: Dashboard
 * signs in and waits for a loaded list, Open taps a row and finds the detail view model, and
 * Checking also waits for every transaction to appear. Assertions compare what the screens show
 * with the member's records, which are read straight from the server's State service. Tests that
 * change server data (order, nickname) restore it in finally blocks, because every test in the
 * collection shares one server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Support.Design.Widget;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using SelvaVan.BankServer;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Droid.Activities.Dashboard.Accounts;
using SelvaVan.Droid.Fragments.Dashboard;
using SelvaVan.Droid.Fragments.Dashboard.Accounts;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Table;
using Xunit;
using Account = SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Tests
{
    /// <summary>The dashboard account list, account detail per kind, transactions, filters, inquiry, MICR (member jdoe).</summary>
    [Collection(BankServerCollection.Name)]
    public class AccountsTests : AppTest
    {
        public AccountsTests(BankServerFixture server) : base(server) { }

        /// <summary>jdoe signed in through the screens (AppTest.SignInToDashboard): the account list, loaded.</summary>
        AccountListViewModel Dashboard()
        {
            SignInToDashboard();
            AccountListViewModel list = null;
            // The condition both fetches the shown list and checks it, so the value left in list
            // when the wait ends is the one that passed. A list that is still loading would hand
            // the tests an empty set of rows.
            WaitFor(() => (list = Shown<AccountListViewModel>()) != null && !list.IsLoading, "the account list");
            return list;
        }

        /// <summary>jdoe at the stand-in server (shared by the tests: others post to his accounts).</summary>
        Member Jdoe => ((State)Server.Server.Services.GetService(typeof(State))).FindMember("jdoe");

        /// <summary>The checking account's seeded transactions (stubs/BankServer/data.json); other tests add more.</summary>
        static readonly string[] SeededChecking = { "Check 1001", "Payroll deposit EXAMPLE CORP", "Debit card purchase - GROCERY MART",
            "ATM withdrawal - Riverton Main", "Debit card purchase - FUEL STOP", "Debit card purchase - COFFEE CORNER (pending)" };

        /// <summary>The transactions shown: a copy, as the detail rebuilds its list on a worker thread.</summary>
        static string[] Descriptions<T>(AccountDetailViewModel<T> detail) where T : Account.BaseAccountInfo
        {
            // The sections and each section's items are copied with ToArray before they are
            // walked, and null entries are skipped. If the worker thread changes a collection
            // during the copy, the exception is caught and an empty array is returned. Callers
            // compare lengths or contents, so an empty result just fails that check for this
            // round.
            try { return detail.QueryTransactions.ToArray().Where(s => s != null).SelectMany(s => s.Items.ToArray()).Where(t => t != null).Select(t => t.Description).ToArray(); }
            catch (Exception e) when (e is InvalidOperationException || e is ArgumentException) { return new string[0]; }
        }

        /// <summary>
        /// The server's account order before any test rearranges it, which the drag test posts back
        /// in its finally block. It holds eleven ids, while the dashboard shows ten: I60 is not
        /// among the rows.
        /// </summary>
        static readonly string OriginalOrder = "S01,S10,L20,CC40,S70,S80,L30,M50,S05,I60,S91";

        /// <summary>
        /// Only AccountViewModel entries count as rows; items of any other type in Accounts are
        /// dropped.
        /// </summary>
        static List<AccountViewModel> Rows(AccountListViewModel list) => list.Accounts.OfType<AccountViewModel>().ToList();

        [Fact]
        public async Task DashboardListsEveryAccountWithItsBalanceAndAKeptRearrangement()
        {
            var list = Dashboard();

            var rows = Rows(list);
            // The expected ids are the original order with I60 left out, so the list keeps the
            // server's order but does not show that account.
            Assert.Equal(new[] { "S01", "S10", "L20", "CC40", "S70", "S80", "L30", "M50", "S05", "S91" }, rows.Select(r => r.AccountInfo.Id));
            Assert.Equal("Primary Savings - S01", rows[0].AccountName);
            // The server balance is formatted with N2 to match the row, e.g. 1234.5 gives
            // 1,234.50. It is checked as a substring because the row text may carry more than the
            // number.
            Assert.Contains(Jdoe.FindShare("S01").AvailableBalance.ToString("N2"), rows[0].AccountBalance);
            Assert.StartsWith("$", list.HeaderViewModel.Heading);
            // The account list fragment in the dashboard shows the total.
            var fragment = ActivityHost.Activities.OfType<DashboardActivity>().Single().SupportFragmentManager.Fragments.OfType<AccountsFragment>().Single()
                .ChildFragmentManager.Fragments.OfType<AccountListFragment>().Single();
            // Assert.Same proves the fragment is bound to the very instance the test drives, so
            // changes made to list are what the fragment shows.
            Assert.Same(list, fragment.ViewModel);
            Assert.Equal(list.HeaderViewModel.Heading, fragment.Activity.FindViewById<TextView>(Droid.Resource.Id.acct_bal_bal).Text);

            // The member drags the checking account to the top; the order goes to the server and is kept on reload.
            var accounts = Mvx.Resolve<IAccountService>();
            try
            {
                // rows[1] is S10. Moving it within the observable collection mimics a drag, but
                // the new order reaches the server only through OnItemMoved.
                var checking = rows[1];
                list.Accounts.Remove(checking);
                list.Accounts.Insert(0, checking);
                fragment.OnItemMoved();
                // The poll blocks on GetAccounts each round. The order must start S10,S01 because
                // S10 was moved ahead of S01.
                WaitFor(() => accounts.GetAccounts(default).Result.SortOrder.StartsWith("S10,S01"), "the new order at the server");

                await Mvx.Resolve<IAccountsRepository>().UpdateAccounts();
                // The repository reload replaces the rows, so the test waits for all ten rows
                // before reading the first three.
                WaitFor(() => Rows(list).Count == 10, "the reloaded list");
                Assert.Equal(new[] { "S10", "S01", "L20" }, Rows(list).Take(3).Select(r => r.AccountInfo.Id));

                // A drag past the fifth row: the card dropped onto L30 takes its place.
                var recycler = fragment.View.FindViewById<AccountListRecyclerView>(Droid.Resource.Id.recycler);
                var adapter = (AccountListAdapter)recycler.GetAdapter();
                // Maps an account id to its adapter position and returns the view holder there, so
                // the move is driven by id rather than by a fixed position.
                Android.Support.V7.Widget.RecyclerView.ViewHolder Row(string id) => recycler.FindViewHolderForAdapterPosition(
                    Enumerable.Range(0, adapter.ItemCount).Single(i => (adapter.GetItem(i) as AccountViewModel)?.AccountInfo.Id == id));
                // Exactly one ItemTouchHelper is expected among the decorations. In the expected
                // result the two rows swap: from S10,S01,L20,CC40,S70,S80,L30,M50, CC40 moves to
                // L30's index 6 and L30 moves to index 3.
                Enumerable.Range(0, recycler.ItemDecorationCount).Select(recycler.GetItemDecorationAt).OfType<Android.Support.V7.Widget.Helper.ItemTouchHelper>()
                    .Single().Move(Row("CC40"), Row("L30"));
                WaitFor(() => accounts.GetAccounts(default).Result.SortOrder.StartsWith("S10,S01,L20,L30,S70,S80,CC40,M50"), "the dragged order at the server");
            }
            finally
            {
                // Runs even when an assertion fails, so the other tests, which share this server,
                // see the original sort again.
                await Load.Post(new Core.Models.API.Configuration.Rearrange.Request { AccountIds = OriginalOrder }).Call(accounts.Rearrange);
            }
        }

        /// <summary>Taps the account's row: on a phone its detail fragment is shown in an AccountDetailContainerActivity.</summary>
        AccountDetailViewModel<T> Open<T>(AccountListViewModel list, string id) where T : Account.BaseAccountInfo
        {
            // The row is the command parameter, just as a tap would pass it.
            Run(list.AccountSelectedCommand, Rows(list).Single(r => r.AccountInfo.Id == id));
            AccountDetailViewModel<T> detail = null;
            // Only the newest activity that is not finishing counts, so a detail still closing
            // after Back is ignored. A null result keeps the wait going; that covers a wrong
            // activity or a detail of another account type.
            WaitFor(() => (detail = (ActivityHost.Activities.LastOrDefault(a => !a.IsFinishing) as AccountDetailContainerActivity)?.SupportFragmentManager
                .Fragments.OfType<IMvxFragmentView>().Select(f => f.ViewModel).OfType<AccountDetailViewModel<T>>().LastOrDefault()) != null, typeof(T).Name + " detail");
            return detail;
        }

        /// <summary>The back key on the activity in front.</summary>
        void Back()
        {
            // Goes to the front-most activity that is not already finishing. Settle is then called
            // so the navigation completes before the next account is opened.
            ActivityHost.Activities.Last(a => !a.IsFinishing).OnBackPressed();
            Settle();
        }

        /// <summary>Whether a started activity still shows the view model.</summary>

        [Fact]
        public void OpeningAnAccountShowsTheDetailOfItsKindAndItsTransactions()
        {
            // The card's features: New Card and Activate Card unavailable, the latter with no message.
            Jdoe.FindAccount("CC40").FeatureList = new List<FeatureListInfo> { new FeatureListInfo { FeatureKey = FeatureType.LOSTSTOLEN, IsAvailable = true },
                new FeatureListInfo { FeatureKey = FeatureType.REPLACE, IsAvailable = true },
                new FeatureListInfo { FeatureKey = FeatureType.ACTIVATE, Messages = new List<Core.Models.API.BaseAPIResponse.MessageStruct>() }, new FeatureListInfo { FeatureKey = FeatureType.NEW } };
            // The card's features are set at the server before sign-in, so the detail loaded later
            // reflects them. ACTIVATE carries an empty message list and no availability, while NEW
            // carries neither.
            var list = Dashboard();

            var checking = Open<Account.ShareInfo>(list, "S10");
            // Opening a share account records an asset; the card below records a liability.
            Assert.Equal(AccountState.Asset, list.LastSelectedAccountType);
            // Waits for every server transaction on S10, including any posted by other tests.
            WaitFor(() => Descriptions(checking).Length == Jdoe.TransactionsOf("S10").Count, "the transactions");
            Assert.Equal(TransactionState.Loaded, checking.TransactionLoadingState);
            Assert.Equal("TransactionsPending", checking.QueryTransactions[0].SectionName);
            // Pending transactions form the first section. Descriptions are compared sorted, so
            // the order within the section is not part of the check.
            Assert.Equal(Jdoe.TransactionsOf("S10").Where(t => t.Pending).Select(t => t.Description).OrderBy(d => d), checking.QueryTransactions[0].Items.Select(t => t.Description).OrderBy(d => d));
            Assert.Contains("Debit card purchase - COFFEE CORNER (pending)", checking.QueryTransactions[0].Items.Select(t => t.Description));
            // Subset only requires each seeded description to be present, since other tests can
            // add to the shared account.
            Assert.Subset(Descriptions(checking).ToHashSet(), SeededChecking.ToHashSet());
            Assert.Contains(checking.AccountInfos, i => i is NicknameViewModel);
            Assert.Equal("Jane Doe", checking.HeaderViewModel.PrimaryAccountHolder);
            Back();

            var card = Open<Account.CreditCardInfo>(list, "CC40");
            Assert.Equal(AccountState.Liability, list.LastSelectedAccountType);
            // The card's header shows its available balance (4,359.80), not the minimum payment due (25.00).
            Assert.EndsWith(" $4,359.80", card.TransactionHeaderViewModel.SubHeading);
            Assert.NotEmpty(card.AccountInfos);
            // ACTIVATE, sent with a message list, is shown but disabled. NEW, sent without one,
            // gets no item at all.
            Assert.False(card.AccountInfos.OfType<ActivateCardViewModel>().Single().Enabled);
            Assert.DoesNotContain(card.AccountInfos, i => i is NewCardViewModel);
            WaitFor(() => card.QueryTransactions.Count > 0, "the card's transactions");
            Back();
            // Loan and mortgage details are only checked to carry some account info, which also
            // proves Open resolves detail view models of those types.
            Assert.NotEmpty(Open<Account.LoanInfo>(list, "L20").AccountInfos);
            Back();
            Assert.NotEmpty(Open<Account.MortgageInfo>(list, "M50").AccountInfos);
        }

        static Android.Content.Intent Dialled()
        {
            // The lock guards the list of started intents, which app threads may add to while it
            // is read. The method returns the latest dial intent, or null.
            lock (Android.Content.HostDevice.StartedActivities)
                return Android.Content.HostDevice.StartedActivities.LastOrDefault(i => i.Action == Android.Content.Intent.ActionDial);
        }

        AccountDetailViewModel<Account.ShareInfo> Checking()
        {
            // Each call signs in afresh. It returns only once the full transaction list is shown,
            // so the filter and transaction tests start from complete data.
            var checking = Open<Account.ShareInfo>(Dashboard(), "S10");
            WaitFor(() => Descriptions(checking).Length == Jdoe.TransactionsOf("S10").Count, "the transactions");
            return checking;
        }

        [Fact]
        public void ATransactionShowsItsCheckImageAndAnInquiryIsSentToTheServer()
        {
            var checking = Checking();

            // Single fails the test if the check's description matches more than one transaction.
            Run(checking.TransactionSelectedCommand, checking.QueryTransactions.SelectMany(s => s.Items).Single(t => t.Description == "Check 1001"));
            var detail = WaitFor<TransactionDetailViewModel>();
            Assert.Equal("-$125.00", detail.TransactionAmount);
            // The check image arrives as text, and only its prefix is compared.
            Assert.StartsWith("iVBORw0KGgo", detail.CheckImage);
            Assert.NotNull(detail.CheckImageUserCommand);

            // Report fraud: the call dialog with the server's fraud number dials it.
            Run(detail.ReportFraudUserCommand);
            var call = WaitFor<ReportFraudDialogViewModel>();
            Assert.Equal("(555) 010-0198", call.PhoneNumber);
            Run(call.ActionCommand);
            WaitFor(() => Dialled() != null, "the dialer");
            // The dial intent's data is tel: followed by the number exactly as the dialog shows
            // it.
            Assert.Equal("tel:(555) 010-0198", Dialled().Data.ToString());
            Run(call.DismissCommand);
            // Dismissing the dialog must return to the same detail instance.
            WaitFor(() => Screen == detail, "the transaction detail");

            Run(detail.InquireUserCommand);
            var inquiry = WaitFor<InquireTransactionViewModel>();
            // The send command stays disabled until text has been entered.
            Assert.False(inquiry.CompleteUserCommand.Enabled);
            inquiry.Value = "I did not write this check.";
            Run(inquiry.CompleteUserCommand);
            // The success screen closes itself after its delay (10 ms here).
            WaitFor(() => Screens.OfType<SuccessViewModel>().Any(), "the success screen");
            Assert.Equal("InquiryTransactionSuccess", Shown<SuccessViewModel>().Message);
            // After success the inquiry screen is no longer shown.
            Assert.False(Showing(inquiry));
        }

        /// <summary>
        /// Each case applies the last 30 days plus either a check-number range or an amount range.
        /// For example, 1000 to 1002 keeps only Check 1001.
        /// </summary>
        [Theory]
        [InlineData("", "", "50.00", "100.00", new[] { "ATM withdrawal - Riverton Main", "Debit card purchase - GROCERY MART" })]
        [InlineData("1000", "1002", "", "", new[] { "Check 1001" })]
        [InlineData("", "", "1,000.00", "2,000.00", new[] { "Payroll deposit EXAMPLE CORP" })]
        public void TheFiltersNarrowTheTransactionList(string checkFrom, string checkTo, string amountFrom, string amountTo, string[] expected)
        {
            var checking = Checking();

            Run(checking.UpdateFilterUserCommand);
            var filter = WaitFor<FilterTransactionsViewModel>();
            Run(filter.Last30DaysUserCommand);
            filter.CheckNumberRangeFromText = checkFrom;
            filter.CheckNumberRangeToText = checkTo;
            // Empty amounts are not assigned, so the filter keeps its own values. Check ranges are
            // assigned even when they are empty.
            if (amountFrom != "") filter.AmountRangeFromText = amountFrom;
            if (amountTo != "") filter.AmountRangeToText = amountTo;
            Run(filter.UpdateFilterUserCommand);

            // Of the seeded transactions, only the expected ones are left.
            WaitFor(() => !Showing(filter) && Descriptions(checking).Where(SeededChecking.Contains).OrderBy(d => d).SequenceEqual(expected.OrderBy(d => d)), "the filtered list");
            Assert.Equal(expected.OrderBy(d => d), Descriptions(checking).Where(SeededChecking.Contains).OrderBy(d => d));
            // The label holds the key for an applied filter.
            Assert.Equal("FilterDialogLabelApplied", checking.FilterLabelText);
        }

        [Fact]
        public async Task ANicknameIsSavedAtTheServerAndShownInTheListAndTheDetail()
        {
            var list = Dashboard();
            // The nickname row of S05's detail is the entry point for editing.
            var nickname = Open<Account.ShareInfo>(list, "S05").AccountInfos.OfType<NicknameViewModel>().Single();
            var accounts = Mvx.Resolve<IAccountService>();
            try
            {
                Run(nickname.SelectedCommand);
                var edit = WaitFor<EditNicknameViewModel>();
                edit.CurrentNicknameText = "Trip fund";
                Run(edit.CompleteUserCommand);
                WaitFor(() => !Showing(edit), "the nickname screen to close");
                // The snackbar list is locked while it is read, as other threads may append to it.
                lock (Snackbar.Shown) Assert.Equal("NicknameSaved", Snackbar.Shown.Last().Text);

                // The new name must appear in three places: the list row, the detail row and the
                // server's account record.
                Assert.Equal("Trip fund", Rows(list).Single(r => r.AccountInfo.Id == "S05").AccountName);
                Assert.Equal("Trip fund", nickname.Value);
                Assert.Equal("Trip fund", (await accounts.GetAccounts(default)).ShareList.Single(a => a.Id == "S05").AccountNickName);

                // After a new sign-in the detail still shows it.
                Assert.Equal("Trip fund", Open<Account.ShareInfo>(Dashboard(), "S05").AccountInfos.OfType<NicknameViewModel>().Single().Value);
            }
            finally
            {
                // Clears S05's nickname at the server so later tests don't see Trip fund.
                await Load.Get().Call<string, string, Core.Models.API.BaseAPIRequest, Core.Models.API.NickName.Response>(
                    accounts.UpdateNickName, "S05", "", Core.Models.API.BaseAPIRequest.Empty);
            }
        }

        [Fact]
        public void TheMicrAccountNumberIsShownAfterTheOneTimeCode()
        {
            var micr = Open<Account.ShareInfo>(Dashboard(), "S01").AccountInfos.OfType<MicrNumberViewModel>().Single();
            // Before the code is entered, only the last two characters are visible.
            Assert.Equal("xxxxxx01", micr.Value);

            Run(micr.SelectedCommand);
            // The code is passed as the command parameter. Once it is accepted, the dialog shows
            // the full number, which ends with the account id.
            Run(WaitFor<AuthenticationCodeViewModel>().ValidateCodeCommand, "123456");
            Assert.EndsWith("S01", WaitFor<Core.ViewModels.Dialogs.MicrAccountNumberDialogViewModel>().MicrAccountNumber);
        }
    }
}
