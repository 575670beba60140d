/*
 * Drives the bill-pay review screen, where each step screen sends a messenger message and a
 * handler here adds or replaces one row in ReviewItems at the slot given by RowType. Values come
 * from PaymentContainer.Current, the shared store that the step screens and this class both read
 * and write. Tapping a row runs its OnSelected callback, which resets the review from some later
 * slot and navigates back to that step. ProcessReview then builds a submit request from the
 * container and, on success, invalidates the pending-payment cache and navigates to the success
 * screen. The frequency list is fetched during Initialize and awaited only when the amount
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	[Analytics ("Bill Pay - Review Pay", "Bill Pay")]
	public class ReviewPayBillViewModel : WorkflowReviewViewModel
	{
		#region Actions

		/// <summary>
		/// Carries the chosen source account; OnFromAccountMessage rebuilds the FromTo row from it
		/// with no payee yet.
		/// </summary>
		public class FromAccountMessage : AldevoMessage<AccountFrom>
		{
			public AccountFrom FromAccount => MessageObject;

			public FromAccountMessage (object sender, AccountFrom fromAccount) : base (sender, fromAccount)
			{
			}
		}

		/// <summary>
		/// Carries the chosen payee, which OnToPayeeMessage writes into the existing FromTo row
		/// instead of replacing that row.
		/// </summary>
		public class ToPayeeMessage : AldevoMessage<BillPayee>
		{
			public BillPayee ToPayee => MessageObject;

			public ToPayeeMessage (object sender, BillPayee toPayee) : base (sender, toPayee)
			{
			}
		}

		/// <summary>
		/// Holds two dates because one message fills both halves of the date row: the withdraw date
		/// and the expected delivery date.
		/// </summary>
		public class PaymentDatePayload
		{
			public DateTime PaymentDate;
			public DateTime ExpectedDeliveryDate;

			public PaymentDatePayload (DateTime paymentDate, DateTime expectedDeliveryDate)
			{
				PaymentDate = paymentDate;
				ExpectedDeliveryDate = expectedDeliveryDate;
			}
		}

		public class PaymentDateMessage : AldevoMessage<PaymentDatePayload>
		{
			public DateTime PaymentDate => MessageObject.PaymentDate;
			public DateTime ExpectedDeliveryDate => MessageObject.ExpectedDeliveryDate;

			public PaymentDateMessage (object sender, DateTime paymentDate, DateTime expectedDelivery) : base (sender, new PaymentDatePayload (paymentDate, expectedDelivery))
			{
			}
		}

		public class PaymentAmountMessage : AldevoMessage<decimal>
		{
			public decimal PaymentAmount => MessageObject;

			public PaymentAmountMessage (object sender, decimal paymentAmount) : base (sender, paymentAmount)
			{
			}
		}

		public class PaymentFrequencyMessage : AldevoMessage<PaymentFrequency>
		{
			public PaymentFrequency PaymentFrequency => MessageObject;

			public PaymentFrequencyMessage (object sender, PaymentFrequency paymentFrequency) : base (sender, paymentFrequency)
			{
			}
		}

		/// <summary>
		/// Carries the payment count, but its handler, UpdateAmountOfPaymentsState, ignores the
		/// payload and reads NumberOfPayments from PaymentContainer.Current.
		/// </summary>
		public class NumberOfPaymentsMessage : AldevoMessage<int>
		{
			public int AmountOfPayments => MessageObject;

			public NumberOfPaymentsMessage (object sender, int amountOfPayments) : base (sender, amountOfPayments)
			{
			}
		}

		public class MemoMessage : AldevoMessage<string>
		{
			public string Memo => MessageObject;

			public MemoMessage (object sender, string memo) : base (sender, memo)
			{
			}
		}

		#endregion

		/// <summary>
		/// Date row that shows the withdraw date and the expected delivery date, each with its own
		/// localized title.
		/// </summary>
		public class PaymentRowViewModel : RowViewModel, IBillPayPostViewModel
		{
			#region Properties

			string withdrawDate;

			public string WithdrawDate {
				get => withdrawDate;
				private set => SetProperty (ref withdrawDate, value);
			}

			string postDate;

			public string PostDate {
				get => postDate;
				private set => SetProperty (ref postDate, value);
			}

			#endregion

			#region IBillPayPostViewModel

			public string WithdrawTitle { get; set; }
			public string PostTitle { get; set; }

			#endregion

			public PaymentRowViewModel (Action onSelected, DateTime paymentDate, DateTime expectedDelivery) : base (onSelected, true, false)
			{
				WithdrawDate = FormatDate (paymentDate);
				WithdrawTitle = StringServices.LocalizedString ("StrLocalized:WithdrawAmount");

				PostDate = FormatDate (expectedDelivery);
				PostTitle = StringServices.LocalizedString ("StrLocalized:FormDeliveryDate");
			}

			/// <summary>
			/// Joins a date part in the M/d/yyyy pattern and a 12-hour time part with an AM/PM
			/// marker, using the literal text between them as written.
			/// </summary>
			string FormatDate (DateTime date) => date.ToString ("M/d/yyyy") + "StrNonLocalized: " + date.ToString ("h:mm tt");
		}

		/// <summary>
		/// Setting BillPayAmount also rewrites the displayed Value, so a changed amount shows up on
		/// the row at once.
		/// </summary>
		public class BillPayeeAmountRowViewModel : NameValueRowViewModel
		{
			private decimal billPayAmount;
			public decimal BillPayAmount {
				get => billPayAmount;
				set {
					SetProperty (ref billPayAmount, value);
					// C2 under US English gives a dollar sign, group separators and two decimals,
					// so 1234.5 displays as "$1,234.50".
					Value = billPayAmount.ToString ("C2", Culture.USEnglish);
				}
			}

			public BillPayeeAmountRowViewModel (Action onSelected, decimal billPayAmount)
				: base (onSelected, StringServices.LocalizedString ("StrLocalized:FormAmount"), billPayAmount.ToString ("C2", Culture.USEnglish), true, Image.None)
			{
				BillPayAmount = billPayAmount;
				Image = Image.ChevronRight;
			}
		}

		public class PayFrequencyRowViewModel : NameValueRowViewModel
		{
			private PaymentFrequency frequency;
			public PaymentFrequency Frequency {
				get => frequency;
				set {
					SetProperty (ref frequency, value);
					Value = frequency.DisplayValue;
				}
			}

			public PayFrequencyRowViewModel (Action onSelected, PaymentFrequency frequency, bool isEnabled)
				: base (onSelected, StringServices.LocalizedString ("StrLocalized:AddModEditFormFrequency"), frequency.DisplayValue, true, Image.None)
			{
				Frequency = frequency;
				Enabled = isEnabled;
				this.Image = Image.ChevronRight;
			}
		}

		public class NumberOfPaymentsRowViewModel : NameValueRowViewModel
		{
			int numberOfPayments;
			public int NumberOfPayments {
				get => numberOfPayments;
				set {
					SetProperty (ref numberOfPayments, value);
					Value = numberOfPayments.ToString ();
				}
			}

			/// <summary>
			/// A count of -1 shows the localized continuous label instead of a number.
			/// </summary>
			public NumberOfPaymentsRowViewModel (Action onSelected, int numberOfPayements, bool isEnabled)
				: base (onSelected, StringServices.LocalizedString ("StrLocalized:BillPayPayFrequencyLabel"),
					numberOfPayements == -1 ? StringServices.LocalizedString ("StrLocalized:FrequencyContinuous") : numberOfPayements.ToString (),
					true, Image.None
				)
			{
				// Assigns the backing field directly rather than using the setter, because the
				// setter would overwrite the continuous label with the text "-1".
				numberOfPayments = numberOfPayements;
				Enabled = isEnabled;
				this.Image = Image.ChevronRight;
			}
		}

		public class MemoRowViewModel : NameValueRowViewModel, Dashboard.Transfers.Transfer.IMemoRowViewModel
		{
			string memo;
			public string Memo {
				get => memo;
				set {
					SetProperty (ref memo, value);
					Value = memo;
				}
			}

			public MemoRowViewModel (Action onSelected, string memo, bool isEnabled)
				: base (onSelected, StringServices.LocalizedString ("StrLocalized:BillPayMemoLabel"), memo, true, Image.None)
			{
				Memo = memo;
				Enabled = isEnabled;
				this.Image = Image.ChevronRight;
			}
		}

		/// <summary>
		/// The values are row positions in ReviewItems. The NumberOfPayments row can be removed, so
		/// the memo row is found by ReviewItems.Count - 1 rather than by its own value.
		/// </summary>
		public enum RowType
		{
			FromTo = 0,

			Date,

			Amount,

			Frequency,

			NumberOfPayments,

			Memo,
		}

		#region HelpKey

		public override string HelpKey {
			get => HelpReview.BillPayReview;
		}

		#endregion

		static public readonly int TotalSteps = 6;

		#region ShowBillPayCommand

		MvxAsyncCommand show;
		public MvxAsyncCommand ShowBillPayCommand {
			get => show;
			private set => show = value;
		}

		#endregion

		/// <summary>
		/// selectedFrequency starts as a bare object holding only the default Id. Once the fetched
		/// list contains a match, it is replaced by that list entry, and
		/// UpdateAmountOfPaymentsState compares it with the container's current frequency.
		/// </summary>
		readonly IBillPayService billPayService;
		readonly IPendingPaymentsRepository pendingRepository;
		PaymentFrequency selectedFrequency;
		readonly WorkflowContainerToken workflowToken;
		Task<Result<Models.API.BillPay.PaymentFrequency.Response>> frequencyTask;

		public ReviewPayBillViewModel (IBillPayService billPayService, IPendingPaymentsRepository pendingRepo)
		{
			// The placeholder only needs an Id, so IndexOf against the fetched frequencies can
			// find it later.
			selectedFrequency = new PaymentFrequency { Id = PaymentFrequency.DefaultID };

			this.billPayService = billPayService;
			ShowBillPayCommand = new MvxAsyncCommand (async () => await _navigationService.Navigate<PayFromViewModel> ());
			// Creates the shared PaymentContainer that the handlers and ProcessReview later read
			// through PaymentContainer.Current.
			workflowToken = PaymentContainer.Create ();

			pendingRepository = pendingRepo;
		}

		#region Initialize

		public override async Task Initialize ()
		{
			await base.Initialize ();

			Title = StringServices.LocalizedString ("StrLocalized:AldevoBillPay");
			ReviewTitle = StringServices.LocalizedString ("StrLocalized:FormBillPayTitle");
			CompleteReviewUserCommand = new AsyncUserCommand (ProcessReview, "StrLocalized:BillPayReview", true, true);

			ReviewLandingHeader = StringServices.LocalizedString ("StrLocalized:BPlReviewTitle");
			ReviewLandingDetail = StringServices.LocalizedString ("StrLocalized:BPlReviewSubtitle");
			Header = StringServices.LocalizedString ("StrLocalized:BPlReviewTitle");
			Subheader = StringServices.LocalizedString ("StrLocalized:BPlReviewSubtitle");

			// MvvmCross messenger subscriptions last only while their tokens are referenced, so
			// the tokens are kept in Subscriptions.
			Subscriptions = new List<MvxSubscriptionToken> {
				Messenger.Subscribe<FromAccountMessage> (OnFromAccountMessage),
				Messenger.Subscribe<ToPayeeMessage> (OnToPayeeMessage),
				Messenger.Subscribe<PaymentDateMessage> (OnDateMessage),
				Messenger.Subscribe<PaymentAmountMessage> (OnAmountMessage),
				Messenger.Subscribe<PaymentFrequencyMessage> (OnFrequencyMessage),
				Messenger.Subscribe<NumberOfPaymentsMessage> (UpdateAmountOfPaymentsState),
				Messenger.Subscribe<MemoMessage> (OnMemoMessage)
			};

			// Starts the frequency request without awaiting it; OnPaymentAmountMessage awaits this
			// task, so the call overlaps with the user's earlier steps.
			frequencyTask = Load.Get ()
				.WithOptions (Load.ProxyOptions.EnabledLoadableProperty (this))
				.Call<Models.API.BillPay.PaymentFrequency.Response> (billPayService.GetPaymentFrequency);
		}
		#endregion

		#region ProcessReview

		/// <summary>
		/// Disables the submit command while the request runs so a second tap cannot send a
		/// duplicate payment.
		/// </summary>
		async Task ProcessReview ()
		{
			CompleteReviewUserCommand.Enabled = false;
			IsLoading = true;

			var container = PaymentContainer.Current;

			// The Frequency Id is a string parsed to int and falls back to the default Id when no
			// frequency was chosen. The memo is sent only for check payees, and Id 0 is passed for
			// this new payment.
			var response = await Load.Post (new Models.API.BillPay.AddEditRequest.Request {
				FromAccount = container.FromAccount.AccountId,
				ToPayeeId = container.ToPayee.PayeeId,
				WithdrawDate = container.PaymentDate,
				Amount = container.PaymentAmount,
				Frequency = int.Parse (container.CurrentFrequency != null ? container.CurrentFrequency.Id : PaymentFrequency.DefaultID),
				NumberOfPayments = container.NumberOfPayments,
				Memo = (container.ToPayee.PaymentMethod == Models.API.BillPay.PaymentMethod.CHECK) ? container.Memo : null,
				Id = 0
			})
				.WithOptions (Load.ProxyOptions.EnabledLoadableProperty (this))
				.Call<BooleanResponse> (billPayService.SubmitPayment);

			// On success the user leaves this screen, so the command stays disabled; on failure it
			// is re-enabled so the user can retry.
			if (response.IsSuccess) {
				// invalidate so pending payment list will be updated
				pendingRepository.InvalidateCache ();

				var successParameter = new SuccessParameters (StringServices.LocalizedString ("SuccessSubmitMessage"), 10);

				_analyticsService.SendEvent (Events.Button, Pages.ReviewPaymentReceived);

				_analyticsService.SendScreenName (Pages.PaySubmitSuccess, Pages.ReviewPaymentReceived);

				// Opens the success screen first and then closes this review, so the review is not
				// left on the navigation stack.
				await _navigationService.Navigate<SuccessViewModel, SuccessParameters> (successParameter)
					.ConfigureAwait (false);
				await _navigationService.Close (this).ConfigureAwait (false);

			} else {
				CompleteReviewUserCommand.Enabled = true;
			}
			IsLoading = false;
		}

		#endregion

		#region Reload rows

		protected virtual void OnFromAccountMessage (FromAccountMessage fromMessage)
		{
			// Always rebuilds the FromTo row with a null payee, so choosing a new account drops
			// the previously shown payee.
			ReviewItems.AddOrUpdateValue (new FromToRowViewModel<AccountFrom, BillPayee> (fromMessage.FromAccount, null, OnFromAccountSelected, OnToPayeeSelected, true), (int)RowType.FromTo);
		}

		protected virtual void OnToPayeeMessage (ToPayeeMessage toMessage)
		{
			// Does nothing if the FromTo slot does not yet hold a FromTo row, for example when a
			// payee message arrives before any account message.
			if (ReviewItems [(int)RowType.FromTo] is FromToRowViewModel<AccountFrom, BillPayee> item) {
				item.ToAccount = toMessage.ToPayee;
			}
		}

		protected void OnDateMessage (PaymentDateMessage dateMessage)
		{
			ReviewItems.AddOrUpdateValue (new PaymentRowViewModel (OnToPaymentDateSelected, dateMessage.PaymentDate, dateMessage.ExpectedDeliveryDate), (int)RowType.Date);
		}

		/// <summary>
		/// Shows the amount row, then waits for the frequency list to finish loading before
		/// choosing the container's frequency.
		/// </summary>
		protected async Task OnPaymentAmountMessage (PaymentAmountMessage paymentAmount)
		{
			ReviewItems.AddOrUpdateValue (new BillPayeeAmountRowViewModel (OnAmountToPaySelected, paymentAmount.PaymentAmount), (int)RowType.Amount);

			var response = await frequencyTask;

			// Only a successful response with a frequency list updates the container; otherwise
			// CurrentFrequency and AvailableFrequencies keep their earlier values.
			if (response.IsError == false && response.Value != null && response.Value.Frequencies != null) {
				// Finds the placeholder's match in the fetched list; if there is one, the list
				// entry replaces the placeholder as selectedFrequency and becomes the container's
				// CurrentFrequency.
				int pos = response.Value.Frequencies.IndexOf (selectedFrequency);

				if (pos != -1) {
					selectedFrequency = response.Value.Frequencies [pos];
					PaymentContainer.Current.CurrentFrequency = selectedFrequency;
				}

				PaymentContainer.Current.AvailableFrequencies = response.Value.Frequencies;
			}

			// Clears the memo each time an amount message is handled.
			PaymentContainer.Current.Memo = "";
		}

		protected void OnFrequencyMessage (PaymentFrequencyMessage frequencyMessage)
		{
			ReviewItems.AddOrUpdateValue (new PayFrequencyRowViewModel (OnFrequencyToPaySelected, frequencyMessage.PaymentFrequency, true), (int)RowType.Frequency);
			UpdateAmountOfPaymentsState ();
		}

		/// <summary>
		/// The parameter is optional so OnFrequencyMessage can call this without a message; either
		/// way the count comes from the container.
		/// </summary>
		protected void UpdateAmountOfPaymentsState (NumberOfPaymentsMessage amountOfPaymentsMessage = null)
		{
			// The count row is hidden when the container's frequency is the selectedFrequency
			// object, and shown for any other frequency.
			bool isContinuous = PaymentContainer.Current.CurrentFrequency == selectedFrequency;

			if (isContinuous) {

				bool isAmountOfPaymentsInReview = ReviewItems.IsTypeAtIndex (typeof (NumberOfPaymentsRowViewModel), (int)RowType.NumberOfPayments);

				if (isAmountOfPaymentsInReview) {
					// Removing this row shifts the memo row into the NumberOfPayments slot, which
					// is why OnMemoMessage looks at the last row.
					ReviewItems.RemoveAt ((int)RowType.NumberOfPayments);
				}
			} else {
				var row = new NumberOfPaymentsRowViewModel (OnCountOfPaymentsToPaySelected, PaymentContainer.Current.NumberOfPayments, true);

				// Replaces an existing count row in place, or inserts one when that slot holds
				// some other row.
				if (ReviewItems.IsTypeAtIndex (typeof (NumberOfPaymentsRowViewModel), (int)RowType.NumberOfPayments)) {
					ReviewItems.AddOrUpdateValue (row, (int)RowType.NumberOfPayments);
				} else {
					ReviewItems.Insert ((int)RowType.NumberOfPayments, row);
				}
			}
		}

		protected void OnMemoMessage (MemoMessage memo)
		{
			// An empty or whitespace memo shows the Optional placeholder instead of blank text.
			MemoRowViewModel newRow = new MemoRowViewModel (OnMemoToPaySelected, string.IsNullOrWhiteSpace (memo.Memo) ? FormStrings.Optional : memo.Memo, true);

			// Replaces the last row when it is already a memo row; otherwise appends the memo row
			// at the end.
			if (ReviewItems.IsTypeAtIndex (typeof (MemoRowViewModel), ReviewItems.Count - 1)) {
				ReviewItems.AddOrUpdateValue (newRow, ReviewItems.Count - 1);
			} else {
				ReviewItems.Insert (ReviewItems.Count, newRow);
			}
		}

		#endregion

		#region Selected

		protected async void OnAmountToPaySelected ()
		{
			// Passes the Frequency slot, the one after Amount, to ClearReview before going back to
			// the amount step.
			ClearReview ((int)RowType.Frequency);
			await NavigateTo<PayAmountViewModel> ();
		}

		protected async void OnFromAccountSelected ()
		{
			ClearReview ((int)RowType.Date);
			// Rebuilds the FromTo row from the container's account with no payee before navigating
			// back to the account step.
			ReviewItems.AddOrUpdateValue (new FromToRowViewModel<AccountFrom, BillPayee> (PaymentContainer.Current.FromAccount, null, OnFromAccountSelected, OnToPayeeSelected, true), (int)RowType.FromTo);
			await NavigateTo<PayFromViewModel> ();
		}

		protected async void OnToPayeeSelected ()
		{
			ClearReview ((int)RowType.Date);
			await NavigateTo<PayToViewModel> ();
		}

		protected async void OnToPaymentDateSelected ()
		{
			ClearReview ((int)RowType.Amount);
			await NavigateTo<PaymentDateViewModel> ();
		}

		async void OnFrequencyToPaySelected ()
		{
			await NavigateTo<PayFrequencyViewModel> ();
		}

		async void OnCountOfPaymentsToPaySelected ()
		{
			await NavigateTo<NumberOfPaymentsViewModel> ();
		}

		async void OnMemoToPaySelected ()
		{
			await NavigateTo<PaymentMemoViewModel> ();
		}

		#endregion

		#region RowSelectedCommand

		/// <summary>
		/// Builds a new command on each read. Rows without an OnSelected callback are ignored when
		/// tapped.
		/// </summary>
		public override ICommand RowSelectedCommand {
			get {
				return new MvxCommand<RowViewModel> (row =>
	{
		if (row.OnSelected == null)
			return;

		row.OnSelected();
	});
			}
		}

		#endregion

		/// <summary>
		/// Wraps the Task-returning handler in an async void method so it fits the Action signature
		/// that Messenger.Subscribe expects.
		/// </summary>
		async void OnAmountMessage (PaymentAmountMessage message)
		{
			await OnPaymentAmountMessage (message);
		}
	}
}
