/*
 * Drives the Android app's bill pay screens end to end against a shared bank server, then checks
 * both the view models and the member data the server stored. Each test signs in through Landing
 * and moves screen to screen by running a command and waiting for the next view model with Next or
 * Step. Afterwards it reads jdoe's payments, payees or inquiries from Bank. ToReview and
 * AfterToday build a one-time payment up to the point where it is submitted. All classes in the
 * collection share one server, so data changed by one test, such as the edited and cancelled
 * payment Y9001, can show up in another, and the history assertion allows for that.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Support.Design.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using SelvaVan.BankServer;
using SelvaVan.Core;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.BillPay;
using SelvaVan.Core.ViewModels.BillPay.PendingPayments;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid;
using SelvaVan.Droid.Activities.Dashboard;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>Bill pay (pay a bill, payees, pending payments, payment history), signed in as jdoe.</summary>
    [Collection(BankServerCollection.Name)]
    public class BillPayTests : AppTest
    {
        /// <summary>
        /// xUnit supplies the collection's shared fixture, which is passed on unchanged to AppTest.
        /// </summary>
        public BillPayTests(BankServerFixture server) : base(server) { }

        /// <summary>Runs <paramref name="act"/> and waits until a new <typeparamref name="T"/> is shown; returns it.</summary>
        T Next<T>(Action act) where T : class
        {
            // The screen of type T shown before acting is captured so that one already on display
            // is not taken as the new one. The comparison is by reference, so returning to a fresh
            // PendingPaymentsViewModel still counts as new.
            var before = Shown<T>();
            act();
            // The wait ends only once a T is shown and it is a different instance from the
            // captured one; the type name labels the wait.
            WaitFor(() => Shown<T>() != null && Shown<T>() != before, typeof(T).Name);
            return Shown<T>();
        }

        /// <summary>jdoe: password, one-time code, e-sign not now, no PIN nor preview; the bill pay tab of the dashboard, loaded.</summary>
        BillPayLandingViewModel Landing()
        {
            SignInToDashboard();
            // The tab bar's bill pay item; the pager holds every tab's fragment.
            var dashboard = ActivityHost.Activities.OfType<DashboardActivity>().Last();
            // Setting SelectedItemId selects the bill pay tab the same way a tap on the bottom bar
            // would.
            dashboard.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation_view).SelectedItemId = Resource.Id.action_payments;
            // The fragment is looked up by a tag equal to the view model's full type name, and its
            // view model is cast to the landing type.
            var landing = (BillPayLandingViewModel)((IMvxView)dashboard.SupportFragmentManager.FindFragmentByTag(typeof(BillPayLandingViewModel).FullName)).ViewModel;
            // The three user commands are used by index later: 0 opens payees, 1 opens pending
            // payments and 2 opens the history.
            WaitFor(() => landing.PrimaryUserCommand != null && landing.UserCommands.Count == 3, "the bill pay landing's commands");
            return landing;
        }


        /// <summary>From the landing through from (S10), to (B802), date (chosen by <paramref name="pick"/>) and amount to the review.</summary>
        (ReviewPayBillViewModel review, PaymentDateViewModel date) ToReview(Action<PaymentDateViewModel> pick, decimal value)
        {
            var landing = Landing();
            // The primary command opens the screen that summarises the payment, and
            // ShowBillPayCommand starts the steps from it. The choices made in later steps appear
            // on this same screen, which is why it is returned.
            var review = Next<ReviewPayBillViewModel>(() => Run(landing.PrimaryUserCommand));
            var from = Next<PayFromViewModel>(() => Run(review.ShowBillPayCommand));
            WaitFor(() => from.Options.Count > 0, "the accounts to pay from");
            // Single throws unless exactly one pay-from option is account S10.
            Run(from.CellSelectedCommand, from.Options.Single(o => o.AccountFrom.AccountId == "S10"));
            var to = Next<PayToViewModel>(() => Run(from.CompleteUserCommand));
            WaitFor(() => to.Options.Count > 0, "the payees");
            Run(to.CellSelectedCommand, to.Options.Single(o => o.Payee.PayeeId == "B802"));
            var date = Next<PaymentDateViewModel>(() => Run(to.CompleteUserCommand));

            // The server's bill-pay dates: no weekend, no holiday; the calendar shows its months.
            Assert.NotEmpty(date.CalendarViewModel.Months);
            // The date chosen by default is checked before pick can change it.
            Assert.NotEqual(DayOfWeek.Saturday, date.SelectedDate.DayOfWeek);
            Assert.NotEqual(DayOfWeek.Sunday, date.SelectedDate.DayOfWeek);
            // When pick is null the default date stays.
            pick?.Invoke(date);
            var amount = Next<PayAmountViewModel>(() => Run(date.CompleteUserCommand));
            // A zero amount must keep Complete disabled, so the real amount is entered only after
            // that check.
            amount.Value = 0m;
            Assert.False(amount.CompleteUserCommand.Enabled);
            amount.Value = value;
            Run(amount.CompleteUserCommand);
            // The amount row appearing on the summary screen shows that the amount step has handed
            // its value back.
            WaitFor(() => review.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Any(), "the amount on the review");
            return (review, date);
        }

        /// <summary>Picks the first pay day after today: the server pays a payment due today at once.</summary>
        void AfterToday(PaymentDateViewModel date)
        {
            // The search starts tomorrow and skips Saturdays, Sundays and the server's holidays.
            // For example, if today is Friday, Saturday and Sunday are skipped and Monday is
            // chosen, or Tuesday if Monday is a holiday.
            var day = DateTime.Today.AddDays(1);
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday || Bank.Holidays.Contains(day)) day = day.AddDays(1);
            // The day is sent through the calendar's own command, as if it were tapped.
            Run(date.CalendarViewModel.SelectedDateChanged, new CalendarViewModel.DayViewModel(day));
        }

        [Fact]
        public void MemberPaysABillAndItIsListedAsPending()
        {
            // The payment is dated after today so that it stays pending instead of being paid at
            // once.
            var (review, date) = ToReview(AfterToday, 57.25m);
            // The chosen date is kept before submission so it can be compared with the pending
            // row.
            var payDate = date.SelectedDate;

            Assert.Equal("$57.25", review.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Single().Value);
            // The review shows the delivery date of the chosen pay date.
            Assert.StartsWith(PaymentContainer.Current.ExpectedDeliveryDate.ToString("M/d/yyyy"), review.ReviewItems.OfType<ReviewPayBillViewModel.PaymentRowViewModel>().Single().PostDate);
            var success = Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));
            Assert.Equal("SuccessSubmitMessage", success.Message);
            // The success screen closes itself after its delay, and the payment with it.
            ClosedBackTo<DashboardActivity>(success);

            // Once the success screen closes, the landing may still be shown; if none is, the test
            // signs in again.
            var landing = Shown<BillPayLandingViewModel>() ?? Landing();
            var pending = Next<PendingPaymentsViewModel>(() => Run(landing.UserCommands[1]));
            WaitFor(() => pending.Rows.Count > 0, "the pending payments");
            // The payment is found by amount and payee, because seeded payments are listed
            // alongside it.
            var row = pending.Rows.Single(r => r.PendingPayment.Amount == 57.25m && r.PendingPayment.ToPayeeId == "B802");
            Assert.Equal(payDate, row.PendingPayment.WithdrawDate.Date);
            Assert.Equal("S10", row.PendingPayment.FromAccount);
            // The app's default frequency (Id "1") is one time at the server.
            Assert.Equal((PaymentFrequencyType.ONETIME, 1), (row.PendingPayment.Frequency, row.PendingPayment.NumberOfPayments));
        }

        [Fact]
        public void AMonthlyPaymentWithoutLimitIsScheduledAsMonthlyAndUnlimited()
        {
            // Frequency and number of payments are changed on the summary screen after it has been
            // built.
            var (review, _) = ToReview(AfterToday, 21.5m);
            WaitFor(() => review.ReviewItems.OfType<ReviewPayBillViewModel.PayFrequencyRowViewModel>().Any(), "the frequency row");
            Assert.Equal("One time", review.ReviewItems.OfType<ReviewPayBillViewModel.PayFrequencyRowViewModel>().Single().Value);
            // With the default one-time frequency there is no number-of-payments row.
            Assert.Empty(review.ReviewItems.OfType<ReviewPayBillViewModel.NumberOfPaymentsRowViewModel>());

            var frequency = Next<PayFrequencyViewModel>(() => Run(review.RowSelectedCommand, review.ReviewItems.OfType<ReviewPayBillViewModel.PayFrequencyRowViewModel>().Single()));
            Assert.Equal("One time", frequency.Options.First().Frequency.DisplayValue);
            // The option is matched by its Value, not by the text it displays.
            Run(frequency.CellSelectedCommand, frequency.Options.Single(o => o.Frequency.Value == "MONTHLY"));
            Run(frequency.CompleteUserCommand);
            // The number-of-payments row appears only after a repeating frequency has been chosen.
            WaitFor(() => review.ReviewItems.OfType<ReviewPayBillViewModel.NumberOfPaymentsRowViewModel>().Any(), "the number of payments row");
            var count = Next<NumberOfPaymentsViewModel>(() => Run(review.RowSelectedCommand, review.ReviewItems.OfType<ReviewPayBillViewModel.NumberOfPaymentsRowViewModel>().Single()));
            // Unlimited is stored at the server as 99 payments, as the final assertion expects.
            Run(count.UnlimitedCommand);
            Run(count.CompleteUserCommand);
            Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));

            // The amount 21.5 must be unique among jdoe's payments for Single to find this one.
            var stored = Bank.FindMember("jdoe").Payments.Single(p => p.Amount == 21.5m);
            Assert.Equal((PaymentFrequencyType.MONTHLY, 99, "Pending"), (stored.Frequency, stored.NumberOfPayments, stored.Status));
        }

        [Fact]
        public void APaymentDateTheServerDoesNotAllowIsRefusedAndTheReviewStaysOpen()
        {
            // This yields a Saturday 7 to 13 days ahead. For example, on a Wednesday (3): (6 − 3 +
            // 7) % 7 = 3, plus 7 gives 10 days. On a Saturday: 0 + 7 gives 7 days.
            var saturday = DateTime.Today.AddDays(((int)DayOfWeek.Saturday - (int)DateTime.Today.DayOfWeek + 7) % 7 + 7);
            // The Saturday is picked instead of a valid date, so the refusal is checked when the
            // payment is submitted.
            var (review, _) = ToReview(date => Run(date.CalendarViewModel.SelectedDateChanged, new CalendarViewModel.DayViewModel(saturday)), 12.34m);

            Run(review.CompleteReviewUserCommand);
            // Answer yields the alert that was raised; its message must mention the weekend.
            Assert.Contains("weekend", Answer().Message.ToString());

            Assert.Null(Shown<SuccessViewModel>());
            // After the refusal no success screen is shown, the submit command stays enabled and
            // the server stores no $12.34 payment.
            Assert.True(review.CompleteReviewUserCommand.Enabled);
            Assert.DoesNotContain(Bank.FindMember("jdoe").Payments, p => p.Amount == 12.34m);
        }

        /// <summary>The seeded monthly payment Y9001 (to B803, $65.00) on the pending list, opened.</summary>
        ManagePaymentViewModel ManageSeededPayment(PendingPaymentsViewModel pending)
        {
            // The seeded payment may appear only after the list has loaded.
            WaitFor(() => pending.Rows.Any(r => r.PendingPayment.PaymentId == "Y9001"), "the seeded pending payment");
            var manage = Next<ManagePaymentViewModel>(() => Run(pending.RowSelectedCommand, pending.Rows.Single(r => r.PendingPayment.PaymentId == "Y9001")));
            // The payment's rows count only once loading has ended and at least five are present.
            WaitFor(() => !manage.IsLoading && manage.ReviewItems.Count >= 5, "the payment's rows");
            return manage;
        }

        [Fact]
        public void APendingPaymentIsEditedAndThenDeletedAfterConfirmation()
        {
            var pending = Next<PendingPaymentsViewModel>(() => Run(Landing().UserCommands[1]));
            var manage = ManageSeededPayment(pending);
            Assert.Equal("$65.00", manage.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Single().Value);

            var amount = Next<EditAmountViewModel>(() => Run(manage.RowSelectedCommand, manage.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Single()));
            amount.Value = 70.5m;
            Run(amount.UpdateUserCommand);
            // The from/to row exposes an action instead of a command, so the action is invoked
            // directly.
            var fromTo = manage.ReviewItems.OfType<FromToRowViewModel<PaymentFromAccount, PaymentToAccount>>().Single();
            var from = Next<EditPayFromViewModel>(() => fromTo.FromAccountSelectedAction());
            // More than one account must be offered, so that S01 can replace the current one.
            WaitFor(() => from.Options.Count > 1, "the accounts to pay from");
            Run(from.CellSelectedCommand, from.Options.Single(o => o.AccountFrom.AccountId == "S01"));
            Run(from.UpdateUserCommand);
            var date = Next<EditPaymentDateViewModel>(() => Run(manage.RowSelectedCommand, manage.ReviewItems.OfType<ReviewPayBillViewModel.PaymentRowViewModel>().Single()));
            // The new date is the next pay day after the current one, found by the same skipping
            // as AfterToday.
            var newDate = date.SelectedDate.Date.AddDays(1);
            while (newDate.DayOfWeek == DayOfWeek.Saturday || newDate.DayOfWeek == DayOfWeek.Sunday || Bank.Holidays.Contains(newDate)) newDate = newDate.AddDays(1);
            Run(date.CalendarViewModel.SelectedDateChanged, new CalendarViewModel.DayViewModel(newDate));
            Run(date.CompleteUserCommand);
            // The edits are applied only once the new amount is on the payment, so the update
            // sends them all.
            WaitFor(() => manage.ReviewItems.OfType<ReviewPayBillViewModel.BillPayeeAmountRowViewModel>().Single().Value == "$70.50", "the new amount on the payment");
            Run(manage.UpdateUserCommand);
            var stored = Bank.FindMember("jdoe").Payments.Single(p => p.PaymentId == "Y9001");
            // stored is the server's own object, so it is polled until the edit arrives.
            WaitFor(() => stored.Amount == 70.5m, "the edit at the server");
            Assert.Equal(("S01", newDate, "Pending"), (stored.FromAccount, stored.WithdrawDate.Date, stored.Status));

            // The edit closes the payment's screen and returns to the pending list; Y9001 is
            // opened again from it.
            WaitFor<PendingPaymentsViewModel>();
            manage = ManageSeededPayment(pending);
            var confirm = Next<DeleteConfirmationDialogViewModel>(() => Run(manage.DeleteUserCommand));
            Run(confirm.ActionCommand);
            Settle();
            // Deleting marks the payment Cancelled at the server; the list then drops it.
            WaitFor(() => stored.Status == "Cancelled", "the delete at the server");
            WaitFor(() => pending.Rows.All(r => r.PendingPayment.PaymentId != "Y9001"), "the payment off the list");
        }

        /// <summary>Runs the workflow step's Next and waits for <typeparamref name="T"/>.</summary>
        T Step<T>(WorkflowViewModel step) where T : class => Next<T>(() => Run(step.CompleteUserCommand));

        [Fact]
        public void MemberAddsAPayeeStepByStepThenEditsAndDeletesIt()
        {
            // jdoe starts with three seeded payees.
            var payees = Next<PayeesViewModel>(() => Run(Landing().UserCommands[0]));
            WaitFor(() => payees.Rows.Count == 3, "the payees");
            var review = Next<ReviewAddPayeeViewModel>(() => Run(payees.AddPayeeUserCommand));
            EnterPayeeNameViewModel name = null;
            // No command leads to the name step, so Shown is polled; assigning inside the
            // predicate leaves name holding the screen.
            WaitFor(() => (name = Shown<EnterPayeeNameViewModel>()) != null, "the payee name step");
            // An empty name keeps Complete disabled.
            Assert.False(name.CompleteUserCommand.Enabled);
            name.Value = "City Gas Company";
            var address = Step<EnterPayeeAddressViewModel>(name);
            WaitFor(() => address.States?.Count > 0, "the state list");
            (address.Address1, address.City, address.ZipCode) = ("7 Pipeline Road", "riverton", "62999");
            // An unknown state such as ZZ keeps Complete disabled; the lower-case il that follows
            // is accepted.
            address.State = "ZZ";
            Assert.False(address.CompleteUserCommand.Enabled);
            address.State = "il";
            var onAccount = Step<EnterNameOnAccountViewModel>(address);
            onAccount.Value = "Jane Doe";
            var number = Step<EnterAccountNumberViewModel>(onAccount);
            number.Value = "GAS-4411";
            var phone = Step<EnterPayeePhoneNumberViewModel>(number);
            phone.Value = "2175550199";
            // The phone step is the last one; completing it returns to the screen for the new
            // payee.
            Run(phone.CompleteUserCommand);
            WaitFor(() => review.ReviewItems.Count >= 5, "the review rows");
            // The last row holds the nickname.
            var nickname = Next<EnterPayeeNicknameViewModel>(() => Run(review.RowSelectedCommand, review.ReviewItems.Last()));
            nickname.Value = "Gas";
            Run(nickname.CompleteUserCommand);
            Next<SuccessViewModel>(() => Run(review.CompleteReviewUserCommand));

            var added = Bank.FindMember("jdoe").Payees.Single(p => p.PayeeName == "City Gas Company");
            // The stored values are normalised: riverton becomes Riverton and il becomes IL.
            Assert.Equal(("Gas", "7 Pipeline Road", "Riverton", "IL", "62999", "Jane Doe", "GAS-4411", "2175550199", true),
                (added.NickName, added.AddressLine1, added.City, added.State, added.ZipCode, added.NameOnAccount, added.AccountNumber, added.Phone, added.Active));
            WaitFor(() => payees.Rows.Count == 4, "the new payee on the list");

            // Manage: the nickname (the last row) is edited; then the payee is deleted once the member confirms.
            var manage = Next<ManagePayeeViewModel>(() => Run(payees.RowSelectedCommand, payees.Rows.Single(r => r.PayeeInfo.PayeeId == added.PayeeId)));
            // Six rows: index 1 opens the address edit and the last row holds the nickname.
            WaitFor(() => manage.PayeeInfos?.Count == 6, "the payee's rows");
            var edit = Next<EditNicknameViewModel>(() => Run(manage.RowSelectedCommand, manage.PayeeInfos.Last()));
            edit.Value = "Gas bill";
            Run(edit.UpdateUserCommand);
            // added is the server's instance, so each change is polled on it.
            WaitFor(() => added.NickName == "Gas bill", "the new nickname at the server");
            // The city's first letter is capitalised alone, though it comes again later in the name.
            var editAddress = Next<EditAddressViewModel>(() => Run(manage.RowSelectedCommand, manage.PayeeInfos[1]));
            WaitFor(() => editAddress.States?.Count > 0, "the state list");
            // The lower-case city comes back capitalised as Lakeland.
            editAddress.City = "lakeland";
            Run(editAddress.UpdateUserCommand);
            WaitFor(() => added.City == "Lakeland", "the new city at the server");
            var confirm = Next<DeleteConfirmationDialogViewModel>(() => Run(manage.DeletePayeeUserCommand));
            Settle();
            Run(confirm.ActionCommand);
            // Deleting sets the payee inactive at the server, and the list falls back to three
            // rows.
            WaitFor(() => !added.Active, "the delete at the server");
            WaitFor(() => payees.Rows.Count == 3, "the payee off the list");
        }

        /// <summary>
        /// The history is grouped into sections; this flattens their items into one array in order.
        /// </summary>
        static BillPayHistoryRowViewModel[] Rows(BillPayHistoryViewModel history) => history.QueryPayments.SelectMany(d => d.Items).ToArray();

        [Fact]
        public void PaymentHistoryListsPaidPaymentsFiltersByAmountAndSendsAnInquiryFromTheDetail()
        {
            var history = Next<BillPayHistoryViewModel>(() => Run(Landing().UserCommands[2]));
            // The seeded paid payments, newest first (a payment another test cancelled may be listed too).
            WaitFor(() => Rows(history).Length >= 3, "the paid payments");
            // $70.50 is the amount the edit test gives Y9001 before cancelling it, so it is left
            // out. The order checked is newest first.
            Assert.Equal(new[] { "$92.15", "$40.00", "$88.40" }, Rows(history).Select(r => r.Amount).Where(a => a != "$70.50"));

            var filters = Next<BillPayHistoryFiltersAggregateViewModel>(() => Run(history.UpdateFilterUserCommand));
            // A range of 80 to 90 keeps $88.40 only; $92.15 and $40.00 fall outside it.
            filters.AmountRangeFromText = "80";
            filters.AmountRangeToText = "90";
            Run(filters.UpdateFilterUserCommand);
            WaitFor(() => Rows(history).Length == 1, "the filtered payments");
            var row = Rows(history).Single();
            Assert.Equal(("$88.40", "Riverton Power and Light"), (row.Amount, row.Nickname));

            var detail = Next<BillPayHistoryItemDetailViewModel>(() => Run(history.ItemSelectedCommand, row));
            var inquiry = Next<BillPayHistoryInquiryViewModel>(() => Run(detail.InquiryCommand));
            // The inquiry cannot be sent without text.
            Assert.False(inquiry.CompleteUserCommand.Enabled);
            inquiry.Value = "I was charged twice.";
            Next<SuccessViewModel>(() => Run(inquiry.CompleteUserCommand));
            // The inquiry is stored with kind BillPay against the row's transaction Y8003.
            Assert.Contains(Bank.FindMember("jdoe").Inquiries, q => q.Kind == "BillPay" && q.TransactionId == "Y8003" && q.Comment == "I was charged twice.");
        }

        /// <summary>
        /// The server's State is resolved from its service provider on every read.
        /// </summary>
        State Bank => (State)Server.Server.Services.GetService(typeof(State));
    }
}
