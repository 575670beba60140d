/*
 * Drives transfers and transfer accounts through the screens' view models against the shared bank
 * server. Next runs an action and waits for a new instance of a screen type, and Refused waits for
 * an alert with given text and dismisses it. Choose walks from the landing through "from" and "to"
 * and returns the review together with whatever step follows, because that step depends on the
 * pair of accounts: a date, an IRA contribution year, or the other member's account. Balances are
 * read from the dashboard's account list before and after. Results are checked through
 * ITransferService directly, bypassing the screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Activities.Dashboard;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>
    /// Transfers and transfer accounts, from the program's start, signed in as jdoe through the screens, from
    /// the dashboard's transfers tab. The transfers move money between accounts no other test reads (S70 IRA, S91
    /// joint savings, L30 credit line; jroe's checking). Each success screen waits 3 s, so the tests pass few of them.
    /// </summary>
    [Collection(BankServerCollection.Name)]
    public class TransfersTests : AppTest
    {
        public TransfersTests(BankServerFixture server) : base(server) { }

        /// <summary>Does <paramref name="act"/>, then waits until a <typeparamref name="T"/> not shown before is shown; returns it.</summary>
        T Next<T>(Action act) where T : class
        {
            // Comparing with the instance shown before, not with null, lets Next wait for a second
            // screen of a type already showing, such as the ManageScheduledTransfersViewModel
            // reopened after an update.
            var before = Shown<T>();
            act();
            WaitFor(() => Shown<T>() != null && Shown<T>() != before, typeof(T).Name);
            return Shown<T>();
        }

        /// <summary>Waits for an open alert that says <paramref name="text"/> and taps its OK.</summary>
        void Refused(string text)
        {
            // The null-conditional with == true makes an alert without a message count as no match
            // instead of throwing.
            WaitFor(() => Alerts.Any(a => a.IsShowing && a.Message?.ToString().Contains(text) == true), "the alert \"" + text + "\"");
            Answer();
        }

        /// <summary>jdoe: password, one-time code, e-sign not now, no PIN, no balance preview; the transfers tab's view model, loaded.</summary>
        TransferLandingViewModel SignInToTransfers()
        {
            SignInToDashboard();
            var landing = DashboardTab<TransferLandingViewModel>();
            // The three options arrive asynchronously. The tests use index 0 for transfer
            // accounts, 1 for scheduled transfers and 2 for history.
            WaitFor(() => landing.UserCommands?.Count == 3, "the transfer options");
            return landing;
        }

        /// <summary>
        /// Resolved anew on each use, so it always reaches the container's current service.
        /// </summary>
        static ITransferService Api => Mvx.Resolve<ITransferService>();

        /// <summary>The dashboard's account list (the accounts tab).</summary>
        AccountListViewModel AccountList => Shown<AccountListViewModel>();

        /// <summary>
        /// Single fails if the account is missing from the list or listed twice.
        /// </summary>
        AccountViewModel Row(string id) => AccountList.Accounts.OfType<AccountViewModel>().Single(r => r.AccountInfo.Id == id);

        /// <summary>
        /// The cast holds only for share accounts; the tests call it only for S70 and S91.
        /// </summary>
        decimal Available(string id) => ((Core.Models.API.Account.ShareInfo)Row(id).AccountInfo).AvailableBalance;

        /// <summary>
        /// Searches across all sections; Single requires exactly one option with that account id.
        /// </summary>
        static TransferAccountInfoViewModel Option(IEnumerable<SectionViewModel<TransferAccountInfoViewModel>> sections, string id) =>
            sections.SelectMany(s => s.Items).Single(o => o.TransferAccountInfo.AccountId == id);

        /// <summary>The landing's transfer button (the review opens "from" itself), from and to chosen; returns the review and the step shown after "to".</summary>
        (ReviewTransferViewModel review, object next) Choose(TransferLandingViewModel landing, string fromId, string toId)
        {
            var from = Next<TransferFromViewModel>(() => Run(landing.PrimaryUserCommand));
            // The review is captured after "from" appears, because the review opens "from" and
            // stays beneath it.
            var review = Shown<ReviewTransferViewModel>();
            Run(from.CellSelectedCommand, Option(from.Options, fromId));
            var to = Next<TransferToViewModel>(() => Run(from.CompleteUserCommand));
            Run(to.CellSelectedCommand, Option(to.Options, toId));
            var before = Screens.Count;
            Run(to.CompleteUserCommand);
            // The next step is either pushed as a new screen or replaces "to", so either condition
            // ends the wait. The caller checks the returned screen's type.
            WaitFor(() => Screens.Count > before || Screen != to, "the step after \"to\"");
            return (review, Screen);
        }

        [Fact]
        public void MemberTransfersBetweenOwnAccountsWithAMemoAndBothBalancesChange()
        {
            var landing = SignInToTransfers();
            var (s70, s91) = (Available("S70"), Available("S91"));

            var (review, next) = Choose(landing, "S70", "S91");
            var date = Assert.IsType<TransferDateViewModel>(next);
            // The date step defaults to today.
            Assert.Equal(DateTime.Today, date.SelectedDate);
            var amount = Next<TransferAmountViewModel>(() => Run(date.CompleteUserCommand));
            amount.Value = 0m;
            Assert.False(amount.CompleteUserCommand.Enabled);
            amount.Value = s70 + 0.01m;
            // Both zero and one cent over the available balance keep Continue disabled. For
            // example, with 500.00 available, 500.01 is refused.
            Assert.False(amount.CompleteUserCommand.Enabled);
            amount.Value = 40m;
            Run(amount.CompleteUserCommand);
            // Settle lets the review take in the amount before its rows are read.
            Settle();

            // Two deposit accounts: the review offers a memo.
            var memoRow = review.ReviewItems.OfType<ReviewTransferViewModel.MemoRowViewModel>().Single();
            var memo = Next<TransferMemoViewModel>(() => Run(review.RowSelectedCommand, memoRow));
            memo.Value = "Lunch money";
            Run(memo.CompleteUserCommand);
            Settle();
            Assert.Equal("$40.00", review.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single().Value);
            Assert.Equal("Lunch money", review.ReviewItems.OfType<ReviewTransferViewModel.MemoRowViewModel>().Single().Value);

            var success = Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            // A transfer for today gets this message; a future-dated one gets the posted message
            // checked in the next test.
            Assert.Equal("Transfer.SuccesMessage", success.Message);
            // The success screen closes itself after its delay, and the transfer with it.
            ClosedBackTo<DashboardActivity>(success);
            // The dashboard reloads balances after the success screen closes, so both are awaited
            // together.
            WaitFor(() => Available("S70") == s70 - 40m && Available("S91") == s91 + 40m, "the new balances on the dashboard");
            // The row shows the balance with grouping and two decimals, for example 1,234.50.
            Assert.Contains((s91 + 40m).ToString("N2"), Row("S91").AccountBalance);
            var history = Api.GetTransferHistory(default).Result;
            Assert.Contains(history.Transfers, h => h.Amount == 40m && h.FromAccount.Contains("S70") && h.ToAccount.Contains("S91"));
        }

        [Fact]
        public void AFutureDatedTransferIsScheduledListedItsAmountUpdatedAndDeleted()
        {
            var landing = SignInToTransfers();
            // The balance text is kept as shown, so the check below proves a future-dated transfer
            // moves no money yet.
            var s70 = Row("S70").AccountBalance;
            var (review, next) = Choose(landing, "S70", "S91");
            var date = Assert.IsType<TransferDateViewModel>(next);
            var day = DateTime.Today.AddDays(3);
            // Picks the day three days ahead through the calendar's command, as a tap would.
            Run(date.CalendarViewModel.SelectedDateChanged, new CalendarViewModel.DayViewModel(day));
            Assert.Equal(day, date.SelectedDate);
            var amount = Next<TransferAmountViewModel>(() => Run(date.CompleteUserCommand));
            amount.Value = 15m;
            Run(amount.CompleteUserCommand);
            Settle();
            var success = Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("Transfer.SuccesMessagePosted", success.Message);
            // The new transfer's id is not known, so it is found by amount, date and both account
            // descriptions.
            var scheduled = Api.GetPendingTransfers(default).Result.PendingTransfers
                .Single(t => t.Amount == 15m && t.ScheduledDate.Date == day && t.SourceDescription.Contains("S70") && t.DestinationDescription.Contains("S91"));
            Assert.Equal(s70, Row("S70").AccountBalance);

            // The landing's "Quick Transfer" lists the scheduled transfers, one-time ones first, in the server's order.
            var manage = Next<ManageScheduledTransfersViewModel>(() => Run(landing.UserCommands[1]));
            NameValueRowViewModel Listed(ManageScheduledTransfersViewModel m)
            {
                // Finds the transfer's position among the server's one-time transfers and takes
                // the row at the same index in the first section. For example, as the third
                // one-time transfer its index is 2, giving rows[2]. Listed returns null until the
                // list is loaded far enough.
                var index = Api.GetPendingTransfers(default).Result.PendingTransfers.Where(t => !t.IsRecurringTransfer).ToList().FindIndex(t => t.TransferID == scheduled.TransferID);
                var rows = m.PendingTransfers?.FirstOrDefault()?.Items;
                return index < 0 || rows == null || rows.Count <= index ? null : rows[index];
            }
            WaitFor(() => Listed(manage) != null, "the scheduled transfer listed");

            var review2 = Next<ReviewScheduledTransferViewModel>(() => Run(manage.SelectionChangedCommand, Listed(manage)));
            var amountRow = review2.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single();
            Assert.Equal("$15.00", amountRow.Value);
            var update = Next<UpdateTransferAmountViewModel>(() => Run(review2.RowSelectedCommand, amountRow));
            // Saving stays disabled until the amount is changed.
            Assert.False(update.CompleteUserCommand.Enabled);
            update.Value = 75m;
            Run(update.CompleteUserCommand);
            Settle();
            Assert.Equal("$75.00", amountRow.Value);
            // Saving returns to a new manage screen, which Next tells apart from the old one by
            // reference.
            manage = Next<ManageScheduledTransfersViewModel>(() => Run(review2.UpdateUserCommand));
            Assert.Equal(75m, Api.GetPendingTransfers(default).Result.PendingTransfers.Single(t => t.TransferID == scheduled.TransferID).Amount);

            WaitFor(() => Listed(manage) != null, "the scheduled transfer listed again");
            review2 = Next<ReviewScheduledTransferViewModel>(() => Run(manage.SelectionChangedCommand, Listed(manage)));
            Assert.Equal("$75.00", review2.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single().Value);
            // The count is taken before deleting, so the wait below can look for exactly one fewer
            // row.
            var count = manage.PendingTransfers.First().Items.Count;
            var confirm = Next<DeleteConfirmationDialogViewModel>(() => Run(review2.DeleteUserCommand));
            // Confirms as if the member had tapped the dialog's confirm button.
            confirm.DoConfirm();
            WaitFor(() => manage.PendingTransfers.First().Items.Count == count - 1, "the deleted transfer gone from the list");
            Assert.DoesNotContain(Api.GetPendingTransfers(default).Result.PendingTransfers, t => t.TransferID == scheduled.TransferID);
        }

        [Fact]
        public void AnIraContributionOverTheYearsRoomIsRefusedAndOneWithinItIsMade()
        {
            var landing = SignInToTransfers();
            var s70 = Available("S70");
            // From the L30 credit line into S70, which makes this an IRA contribution.
            var (review, next) = Choose(landing, "L30", "S70");
            // Prior-year contributions are offered until April only; then the member picks a year first.
            TransferAmountViewModel amount;
            if (next is IRAContributionYearViewModel year)
            {
                // Takes the second year option offered.
                Run(year.CellSelectedCommand, year.Options[1]);
                amount = Next<TransferAmountViewModel>(() => Run(year.CompleteUserCommand));
            }
            else
                amount = Next<TransferAmountViewModel>(() => Run(Assert.IsType<TransferDateViewModel>(next).CompleteUserCommand));
            // One cent over the $6,000.00 of room the server reports in the refusal text.
            amount.Value = 6000.01m;
            Run(amount.CompleteUserCommand);
            Settle();
            // The server refuses the contribution only when the review is submitted, not on the
            // amount screen.
            Run(review.CompleteReviewUserCommand);
            Refused("This contribution is more than the $6,000.00 you may still contribute for that year.");
            Assert.Null(Shown<SuccessViewModel>());
            Assert.Equal(s70, Available("S70"));

            var amountRow = review.ReviewItems.OfType<ReviewTransferViewModel.TransferAmountRowViewModel>().Single();
            // The review's amount row reopens an amount screen for the same transfer.
            amount = Next<TransferAmountViewModel>(() => Run(review.RowSelectedCommand, amountRow));
            amount.Value = 100m;
            Run(amount.CompleteUserCommand);
            Settle();
            Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            WaitFor(() => Available("S70") == s70 + 100m, "the IRA's new balance on the dashboard");
        }

        [Fact]
        public void HistoryListsPastTransfersAFilterNarrowsItADetailShowsAndAnInquiryIsSent()
        {
            var landing = SignInToTransfers();
            var history = Next<TransferHistoryViewModel>(() => Run(landing.UserCommands[2]));
            IEnumerable<TransferHistoryViewModel.TransferHistoryRowViewModel> Rows() => history.QueryTransfers.SelectMany(s => s.Items);
            // X6002 appearing is taken as the sign the history has loaded.
            WaitFor(() => Rows().Any(r => r.HistoryInfo.Id == "X6002"), "the history");
            Assert.Contains(Rows(), r => r.HistoryInfo.Id == "X6001" && r.Amount == "$200.00" && r.PayorName == "From Checking - S10");

            var filters = Next<TransferHistoryFiltersViewModel>(() => Run(history.UpdateFilterUserCommand));
            Run(filters.Last90DaysUserCommand);
            filters.AmountRangeFromText = "150";
            filters.AmountRangeToText = "300";
            Run(filters.UpdateFilterUserCommand);
            WaitFor(() => !Rows().Any(r => r.HistoryInfo.Id == "X6002"), "the filtered history");
            // Last 90 days with a range of 150 to 300 drops X6002, keeps X6001 at $200.00, and
            // leaves only amounts within the range.
            Assert.All(Rows(), r => Assert.InRange(r.HistoryInfo.Amount, 150m, 300m));
            var row = Rows().Single(r => r.HistoryInfo.Id == "X6001");

            var detail = Next<TransferHistoryDetailViewModel>(() => Run(history.ItemSelectedCommand, row));
            // Skip(1) passes over the first detail row; the rest come in this fixed order.
            Assert.Equal(new[] { "Checking - S10", "Primary Savings - S01", "X6001", "200.00", "Completed" },
                detail.TransferHistoryDetails.Skip(1).Select(d => d.Value));
            var inquiry = Next<TransferHistoryInquiryViewModel>(() => Run(detail.InquiryCommand));
            // Sending stays disabled until the inquiry has text.
            Assert.False(inquiry.CompleteUserCommand.Enabled);
            inquiry.Value = "I did not make this transfer.";
            var success = Next<SuccessViewModel>(() => Run(inquiry.CompleteUserCommand));
            Assert.Equal("TransferInquirySentSuccessMessage", success.Message);
        }

        /// <summary>The landing's "Manage Transfer Accounts": the account list.</summary>
        TransferAccountsViewModel TransferAccounts(TransferLandingViewModel landing)
        {
            var accounts = Next<TransferAccountsViewModel>(() => Run(landing.UserCommands[0]));
            // Waits for at least one account in any section, since the list loads asynchronously.
            WaitFor(() => accounts.Accounts?.SelectMany(s => s.Items).Any() == true, "the transfer accounts");
            return accounts;
        }

        /// <summary>
        /// Add account, checking chosen, disclaimer agreed; bad routing numbers refused by the server (one fails the ABA
        /// checksum, one passes it but names no institution the bank knows), then a good one, the account number and a
        /// nickname: the account waits for its trial deposits.
        /// </summary>
        [Fact]
        public void MemberAddsAnExternalAccountThatWaitsForItsTrialDepositsAfterBadRoutingNumbersAreRefused()
        {
            var accounts = TransferAccounts(SignInToTransfers());
            var review = Next<ReviewAddTransferViewModel>(() => Run(accounts.AddTransferAccountUserCommand));
            var type = Next<TypeOfAccountViewModel>(() => Run(review.ShowTypeOfAccountCommand));
            // Next waits for a type to be chosen.
            Assert.False(type.CompleteUserCommand.Enabled);
            Run(type.CellSelectedCommand, type.Options[0]);
            var disclaimer = Next<ExternalTransferAccountDisclaimerViewModel>(() => Run(type.CompleteUserCommand));
            var routing = Next<BankRoutingNumberViewModel>(() => Run(disclaimer.AgreeUserCommand));
            // Each bad number is refused as soon as it is entered, without pressing Continue.
            foreach (var bad in new[] { "123456789", "021000021" })
            {
                routing.Value = bad;
                Refused("The routing number is not valid.");
                Assert.False(routing.CompleteUserCommand.Enabled);
                Assert.Equal("InvalidRouting", routing.Hint);
                // The shared add-account container keeps no routing number after a refusal, so
                // nothing refused is carried into the request.
                Assert.Null(AddTransferAccountContainer.Current.RoutingNumber);
            }

            routing.Value = "033000035";
            // A good number fills the hint with the institution's name from the server and enables
            // Continue.
            WaitFor(() => routing.Hint == "Demo Federal Credit Union" && routing.CompleteUserCommand.Enabled, "the institution's name");
            var number = Next<BankAccountNumberViewModel>(() => Run(routing.CompleteUserCommand));
            number.Value = "55512345";
            Run(number.CompleteUserCommand);
            Settle();
            // The nickname row is found by its RowType index in the review's rows.
            var nicknameRow = (NameValueRowViewModel)review.TransferInfo[(int)ReviewAddTransferViewModel.RowType.Nickname];
            var nickname = Next<TransferAccountNicknameViewModel>(() => Run(review.RowSelectedCommand, nicknameRow));
            nickname.Value = "Demo checking";
            Run(nickname.CompleteUserCommand);
            Settle();
            // The review shows, in order, the account type key, routing number, institution,
            // account number and nickname.
            Assert.Equal(new[] { "lbl_checking", "033000035", "Demo Federal Credit Union", "55512345", "Demo checking" },
                review.TransferInfo.Cast<NameValueRowViewModel>().Select(r => r.Value));

            var success = Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("lbl_request_submitted_successfully", success.Message);
            var added = Api.GetTransferPayees(default).Result.Accounts.Single(p => p.AccountNumber == "55512345");
            // The new payee stays INPROCESS until its trial deposits are confirmed.
            Assert.Equal(("033000035", "Demo checking", Core.Models.API.Transfer.GetTransferPayee.PayeeStatus.INPROCESS), (added.RoutingNumber, added.AccountNickName, added.PayeeStatus));
        }

        [Fact]
        public void AWrongTrialDepositIsRefusedTheRightOneConfirmsTheAccountAndItsNicknameIsEdited()
        {
            var accounts = TransferAccounts(SignInToTransfers());
            var row = accounts.Accounts.SelectMany(s => s.Items).Single(r => r.PayeeInfo.PayeeId == "P502");
            // P502 is seeded unconfirmed, which its error bullet shows.
            Assert.Equal(Image.BulletError, row.AccessoryImage);
            var manage = Next<ManageTransferAccountViewModel>(() => Run(accounts.AccountSelectedCommand, row));
            // An unconfirmed account cannot be deleted from this screen.
            Assert.True(manage.DeleteAccountUserCommand.Hidden);
            var confirm = Next<ConfirmDepositViewModel>(() => Run(manage.ConfirmAccountUserCommand));

            confirm.Value = 0.50m;
            Run(confirm.CompleteUserCommand);
            Refused("That amount does not match a trial deposit.");
            Assert.Null(Shown<SuccessViewModel>());
            // This value matches the server's trial deposit and is accepted.
            confirm.Value = 0.34m;
            var success = Next<SuccessViewModel>(() => Run(confirm.CompleteUserCommand));
            Assert.Equal("CONFIRM_DEPOSIT_SUCCESS_TITLE", success.Message);
            // The success screen closes itself after its delay, and the confirmation with it.
            ClosedBackTo<Droid.Activities.Dashboard.Transfers.AddAccount.ManageTransferAccountActivity>(success);
            Assert.False(Showing(confirm));
            Assert.Equal(Core.Models.API.Transfer.GetTransferPayee.PayeeStatus.ACTIVE,
                Api.GetTransferPayees(default).Result.Accounts.Single(p => p.PayeeId == "P502").PayeeStatus);

            // The confirmed account's nickname row edits the nickname at the server.
            WaitFor(() => accounts.Accounts.SelectMany(s => s.Items).Single(r => r.PayeeInfo.PayeeId == "P502").PayeeInfo.PayeeStatus
                == Core.Models.API.Transfer.GetTransferPayee.PayeeStatus.ACTIVE, "the confirmed account listed");
            row = accounts.Accounts.SelectMany(s => s.Items).Single(r => r.PayeeInfo.PayeeId == "P502");
            manage = Next<ManageTransferAccountViewModel>(() => Run(accounts.AccountSelectedCommand, row));
            // The nickname row is the last row on the manage screen.
            var nickname = Next<TransferAccountNicknameViewModel>(() => Run(manage.RowSelectedCommand, manage.Rows.Last()));
            nickname.Value = "Rainy day";
            Run(nickname.CompleteUserCommand);
            WaitFor(() => Api.GetTransferPayees(default).Result.Accounts.Single(p => p.PayeeId == "P502").AccountNickName == "Rainy day", "the new nickname at the server");
        }

        [Fact]
        public void MemberDeletesAndReaddsAnotherMemberThenTransfersToTheirChecking()
        {
            var landing = SignInToTransfers();
            var accounts = TransferAccounts(landing);
            // The row is found by account number, because re-adding the account gives it a new
            // payee id.
            var row = accounts.Accounts.SelectMany(s => s.Items).Single(r => r.PayeeInfo.AccountNumber == "1000456");
            var manage = Next<ManageTransferAccountViewModel>(() => Run(accounts.AccountSelectedCommand, row));
            var confirm = Next<DeleteConfirmationDialogViewModel>(() => Run(manage.DeleteAccountUserCommand));
            confirm.DoConfirm();
            WaitFor(() => !Api.GetTransferPayees(default).Result.Accounts.Any(p => p.AccountNumber == "1000456"), "the member deleted");

            var review = Next<ReviewAddTransferViewModel>(() => Run(accounts.AddTransferAccountUserCommand));
            var type = Next<TypeOfAccountViewModel>(() => Run(review.ShowTypeOfAccountCommand));
            // A member account asks for a membership number and last name, not a routing number.
            Run(type.CellSelectedCommand, type.Options.Single(o => o.AccountType == Core.Models.AccountType.AldevoMember));
            var number = Next<MembershipAccountNumberViewModel>(() => Run(type.CompleteUserCommand));
            number.Value = "1000456";
            var lastName = Next<LastNameViewModel>(() => Run(number.CompleteUserCommand));
            lastName.Value = "Roe";
            Run(lastName.CompleteUserCommand);
            Settle();
            Assert.Equal(new[] { "lbl_aldevo_member", "1000456", "Roe" }, review.TransferInfo.Cast<NameValueRowViewModel>().Select(r => r.Value));
            Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            // Reads the payee id the server assigned on re-adding, which Choose needs.
            var payee = Api.GetTransferPayees(default).Result.Accounts.Single(p => p.AccountNumber == "1000456");

            var (transfer, next) = Choose(landing, "S70", payee.PayeeId);
            // A transfer to another member first asks which of that member's accounts receives it.
            var member = Assert.IsType<TransferToMemberViewModel>(next);
            Run(member.CellSelectedCommand, member.Options.Single(o => o.TransferAccountInfo.AccountId == "S10"));
            var amount = Next<TransferAmountViewModel>(() => Run(member.CompleteUserCommand));
            amount.Value = 25m;
            Run(amount.CompleteUserCommand);
            Settle();
            Next<SuccessViewModel>(() => Run(transfer.CompleteReviewUserCommand));
            // The history names the destination as the member's name, a dash and the account id.
            Assert.Contains(Api.GetTransferHistory(default).Result.Transfers, h => h.Amount == 25m && h.ToAccount == "John Roe - S10");
        }
    }
}
