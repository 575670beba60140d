// Stand-in for the bank's mobile API server (SelvaVan): IBillPayService. Payees are added, edited, listed and
// deleted; a payment is scheduled (listed, edited, deleted) and paid from the account on its date, recurring
// ones scheduling their next payment; paid payments make the history.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel;
using PayeeRequest = SelvaVan.Core.Models.API.BillPay.AddPayee.Request;
using PaymentRequest = SelvaVan.Core.Models.API.BillPay.AddEditRequest.Request;

namespace SelvaVan.BankServer
{
	public static class BillPayHandlers
	{
		public const string Pending = "Pending";
		public const string Paid = "Paid";
		public const string Cancelled = "Cancelled";
		public const string Failed = "Failed";
		public const int Unlimited = 99;

		static BillPayee FindPayee(Member m, string id) => m.Payees.FirstOrDefault(p => p.PayeeId == id && p.Active);

		static string CheckPayee(PayeeRequest r)
		{
			if (string.IsNullOrWhiteSpace(r.PayeeName)) return "Please enter the payee's name.";
			if (string.IsNullOrWhiteSpace(r.AccountNumber)) return "Please enter your account number with the payee.";
			if (r.PayeeName.Length > 32 || (r.NickName ?? "").Length > 32) return "Names can be at most 32 characters.";
			if (!string.IsNullOrWhiteSpace(r.ZipCode) && !System.Text.RegularExpressions.Regex.IsMatch(r.ZipCode.Trim(), @"^\d{5}(-?\d{4})?$"))
				return "The ZIP code is not valid.";
			if (!string.IsNullOrWhiteSpace(r.Phone) && r.Phone.Count(char.IsDigit) != 10)
				return "The phone number must have 10 digits.";
			return null;
		}

		static void Apply(BillPayee p, PayeeRequest r)
		{
			p.NameOnAccount = r.NameOnAccount;
			p.AccountNumber = r.AccountNumber?.Trim();
			p.PayeeName = r.PayeeName?.Trim();
			p.NickName = string.IsNullOrWhiteSpace(r.NickName) ? null : r.NickName.Trim();
			p.AddressLine1 = r.AddressLine1;
			p.AddressLine2 = r.AddressLine2;
			p.City = r.City;
			p.State = r.State;
			p.ZipCode = r.ZipCode;
			p.Phone = r.Phone;
		}

		public static BaseAPIResponse AddPayee(Call c)
		{
			var request = c.Read<PayeeRequest>();
			var error = CheckPayee(request);
			if (error != null)
				return R.Fail<StringResponse>(R.InvalidRequest, error);
			if (c.Member.Payees.Any(p => p.Active && string.Equals(p.PayeeName, request.PayeeName.Trim(), StringComparison.OrdinalIgnoreCase) && p.AccountNumber == request.AccountNumber.Trim()))
				return R.Fail<StringResponse>("PayeeExists", "That payee is already in your list.");
			var payee = new BillPayee { PayeeId = c.State.NextId(), Active = true, Country = "US", Scope = PayeeScope.USER, PaymentMethod = PaymentMethod.ELECTRONIC };
			Apply(payee, request);
			c.Member.Payees.Add(payee);
			c.Member.BillPayEnrolled = true;
			return R.Str(payee.PayeeId);
		}

		public static BaseAPIResponse UpdatePayee(Call c)
		{
			var request = c.Read<PayeeRequest>();
			var payee = FindPayee(c.Member, request.PayeeId);
			if (payee == null)
				return R.Fail<BooleanResponse>("PayeeNotFound", "The payee was not found.", 404);
			var error = CheckPayee(request);
			if (error != null)
				return R.Fail<BooleanResponse>(R.InvalidRequest, error);
			Apply(payee, request);
			return R.Bool(true);
		}

		public static BaseAPIResponse Payees(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.BillPay.Payees.Response { Info = c.Member.Payees.Where(p => p.Active).OrderBy(p => p.NickName ?? p.PayeeName).ToList() });

		/// <summary>Removes the payee and cancels its pending payments.</summary>
		public static BaseAPIResponse DeletePayee(Call c)
		{
			var payee = FindPayee(c.Member, c.Query("payeeId"));
			if (payee == null)
				return R.Fail<BooleanResponse>("PayeeNotFound", "The payee was not found.", 404);
			payee.Active = false;
			foreach (var p in c.Member.Payments.Where(p => p.ToPayeeId == payee.PayeeId && p.Status == Pending))
				p.Status = Cancelled;
			return R.Bool(true);
		}

		static IEnumerable<ShareInfo> PayFrom(Member m) => m.Shares.Where(s => !AccountHandlers.IsClosed(s) && (s.IsChecking || s.IsSavings));

		public static BaseAPIResponse AccountsFrom(Call c)
		{
			var list = PayFrom(c.Member).Select(s => new AccountFrom { AccountId = s.Id, Balance = s.AvailableBalance, Description = (s.AccountNickName ?? s.Description) + " - " + s.Id }).ToList();
			if (list.Count == 0)
				return R.Fail<SelvaVan.Core.Models.API.BillPay.AccountsFrom.Response>("bpNoAccountMsg", "You have no account that bills can be paid from.");
			return R.Ok(new SelvaVan.Core.Models.API.BillPay.AccountsFrom.Response { Info = list });
		}

		public static BaseAPIResponse Eligibility(Call c) =>
			c.Member.BillPayEligible ? R.Bool(true) : R.Bool(false).WithMessage("bpMsg0035", "Bill pay is not available for your membership. Please call member services.");

		public static BaseAPIResponse PaymentFrequency(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.BillPay.PaymentFrequency.Response { Info = c.State.PaymentFrequencies });

		public static BaseAPIResponse Enroll(Call c)
		{
			if (!c.Member.BillPayEligible)
				return R.Fail<BooleanResponse>("bpMsg0035", "Bill pay is not available for your membership.");
			c.Member.BillPayEnrolled = true;
			return R.Bool(true);
		}

		/// <summary>Electronic payees are paid in 2 business days, check payees in 5; no weekends or holidays.</summary>
		public static BaseAPIResponse BillpayDates(Call c)
		{
			var payee = FindPayee(c.Member, c.Query("payeeId"));
			if (payee == null)
				return R.Fail<SelvaVan.Core.Models.API.BillPay.BillpayDates.Response>("PayeeNotFound", "The payee was not found.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.BillPay.BillpayDates.Response
			{
				Info = new SelvaVan.Core.Models.API.BillPay.BillpayDates.BillpayDateInfo
				{
					IsTodayAvailable = true,
					IsSaturdayAvailable = false,
					IsSundayAvailable = false,
					IsCurrentMonthAvailable = true,
					IsNextMonthAvailable = true,
					Holidays = c.State.Holidays,
					ProcessingDuration = payee.PaymentMethod == PaymentMethod.CHECK ? 5 : 2
				}
			});
		}

		/// <summary>Schedules a new payment (PaymentId empty) or changes a pending one. A payment due today is paid at once.</summary>
		public static BaseAPIResponse SubmitPayment(Call c)
		{
			var request = c.Read<PaymentRequest>();
			if (string.IsNullOrWhiteSpace(c.Body) && c.Request.Query.Count > 0)
			{
				var query = new JObject();
				foreach (var pair in c.Request.Query)
					query[pair.Key] = pair.Value.ToString();
				request = query.ToObject<PaymentRequest>(Newtonsoft.Json.JsonSerializer.Create(Wire.ReadSettings));
			}
			var m = c.Member;
			var payee = FindPayee(m, request.ToPayeeId);
			var from = PayFrom(m).FirstOrDefault(s => s.Id == request.FromAccount);
			if (payee == null)
				return R.Fail<BooleanResponse>("PayeeNotFound", "The payee was not found.", 404);
			if (from == null)
				return R.Fail<BooleanResponse>("bpMsg0001", "Bills can't be paid from that account.");
			if (request.Amount <= 0)
				return R.Fail<BooleanResponse>("InvalidAmount", "Please enter an amount greater than zero.");
			var date = request.WithdrawDate == default ? DateTime.Today : request.WithdrawDate.Date;
			if (date < DateTime.Today)
				return R.Fail<BooleanResponse>("InvalidPaymentDate", "The payment date can't be in the past.");
			if (date == DateTime.Today && request.Amount > from.AvailableBalance)
				return R.Fail<BooleanResponse>("InsufficientFunds", "The available balance of " + Ledger.Label(from) + " is not enough for this payment.");
			var stored = string.IsNullOrEmpty(request.PaymentId) ? null : m.Payments.FirstOrDefault(p => p.PaymentId == request.PaymentId);
			// The bill-pay dates (BillpayDates) rule out weekends and holidays; a kept date of an existing payment stands.
			if ((stored == null || stored.WithdrawDate.Date != date) && !IsPayDate(c.State, date))
				return R.Fail<BooleanResponse>("InvalidPaymentDate", "Bills can't be paid on a weekend or holiday. Please choose another date.");
			// A new payment sends the Id of an entry of PaymentFrequencies (Id "1", the app's default, is one time); an edit
			// sends back the payment's own frequency, the enum's number.
			var listed = stored == null ? c.State.PaymentFrequencies.FirstOrDefault(f => f.Id == request.Frequency.ToString()) : null;
			var frequency = listed != null ? (PaymentFrequencyType)Enum.Parse(typeof(PaymentFrequencyType), listed.Value)
				: Enum.IsDefined(typeof(PaymentFrequencyType), request.Frequency) ? (PaymentFrequencyType)request.Frequency : PaymentFrequencyType.ONETIME;

			PendingPaymentInfo payment;
			if (string.IsNullOrEmpty(request.PaymentId))
			{
				payment = new PendingPaymentInfo { PaymentId = c.State.NextId(), Status = Pending };
				m.Payments.Add(payment);
			}
			else
			{
				payment = m.Payments.FirstOrDefault(p => p.PaymentId == request.PaymentId && p.Status == Pending);
				if (payment == null)
					return R.Fail<BooleanResponse>("PaymentNotFound", "The pending payment was not found.", 404);
			}
			payment.FromAccount = from.Id;
			payment.ToPayeeId = payee.PayeeId;
			payment.WithdrawDate = date;
			payment.Amount = request.Amount;
			payment.Memo = request.Memo;
			payment.Frequency = frequency;
			payment.NumberOfPayments = frequency == PaymentFrequencyType.ONETIME ? 1 : request.NumberOfPayments;
			RunDue(c.State, m);
			return R.Bool(true);
		}

		static bool IsPayDate(State state, DateTime date) =>
			date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday && !state.Holidays.Any(h => h.Date == date.Date);

		/// <summary>Pays the pending payments whose date has come.</summary>
		public static void RunDue(State state, Member m)
		{
			foreach (var p in m.Payments.Where(p => p.Status == Pending && p.WithdrawDate.Date <= DateTime.Today).ToList())
			{
				var from = m.FindShare(p.FromAccount);
				var payee = m.Payees.FirstOrDefault(x => x.PayeeId == p.ToPayeeId);
				if (from == null || payee == null || p.Amount > from.AvailableBalance)
				{
					p.Status = Failed;
					continue;
				}
				Ledger.Post(state, m, from, -p.Amount, "Bill payment to " + (payee.NickName ?? payee.PayeeName), p.Memo);
				p.Status = Paid;
				payee.LastPaidAmount = p.Amount;
				payee.LastPaidDate = DateTime.Today;
				// The app sends 99 (NumberOfPaymentsViewModel.UNLIMITED) for "no limit".
				if (p.Frequency != PaymentFrequencyType.ONETIME && (p.NumberOfPayments == Unlimited || p.NumberOfPayments > 1))
					m.Payments.Add(new PendingPaymentInfo
					{
						PaymentId = state.NextId(), FromAccount = p.FromAccount, ToPayeeId = p.ToPayeeId, Amount = p.Amount, Memo = p.Memo,
						Frequency = p.Frequency, NumberOfPayments = p.NumberOfPayments == Unlimited ? Unlimited : p.NumberOfPayments - 1,
						WithdrawDate = Next(p.WithdrawDate, p.Frequency), Status = Pending
					});
			}
		}

		static DateTime Next(DateTime d, PaymentFrequencyType f)
		{
			switch (f)
			{
				case PaymentFrequencyType.WEEKLY: return d.AddDays(7);
				case PaymentFrequencyType.BIWEEKLY: return d.AddDays(14);
				case PaymentFrequencyType.FOURWEEKS: return d.AddDays(28);
				case PaymentFrequencyType.BIMONTHLY: return d.AddMonths(2);
				case PaymentFrequencyType.QUARTERLY: return d.AddMonths(3);
				case PaymentFrequencyType.SEMIANNUALLY: return d.AddMonths(6);
				case PaymentFrequencyType.ANNUALLY: return d.AddYears(1);
				default: return d.AddMonths(1);
			}
		}

		public static BaseAPIResponse PendingPayments(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.BillPay.PendingPayments.Response
			{
				Info = c.Member.Payments.Where(p => p.Status == Pending).OrderBy(p => p.WithdrawDate).ToList()
			});

		public static BaseAPIResponse DeletePendingPayment(Call c)
		{
			var payment = c.Member.Payments.FirstOrDefault(p => p.PaymentId == c.Query("paymentId") && p.Status == Pending);
			if (payment == null)
				return R.Fail<StringResponse>("PaymentNotFound", "The pending payment was not found.", 404);
			payment.Status = Cancelled;
			// The app reads the first message after a delete and closes the screen only on an information (toast) message.
			return R.Str("Payment " + payment.PaymentId + " deleted.").WithMessage("PaymentDeleted", "Your payment has been deleted.");
		}

		public static BaseAPIResponse PaymentHistory(Call c)
		{
			var payeeId = c.Query("payeeId");
			return R.Ok(new SelvaVan.Core.Models.API.BillPay.PaymentHistory.Response
			{
				Info = c.Member.Payments.Where(p => p.Status != Pending && (string.IsNullOrEmpty(payeeId) || p.ToPayeeId == payeeId))
					.OrderByDescending(p => p.WithdrawDate).ToList()
			});
		}

		/// <summary>GET: every past payment; POST: filtered by payee, dates and amounts (unset bounds are no bounds).</summary>
		public static BaseAPIResponse PaymentHistoryV2(Call c)
		{
			IEnumerable<PendingPaymentInfo> list = c.Member.Payments.Where(p => p.Status != Pending);
			if (c.Request.Method == "POST")
			{
				var f = c.Read<SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Request>();
				if (!string.IsNullOrEmpty(f.PayeeId)) list = list.Where(p => p.ToPayeeId == f.PayeeId);
				if (f.StartDate != default) list = list.Where(p => p.WithdrawDate.Date >= f.StartDate.Date);
				if (f.EndDate != default) list = list.Where(p => p.WithdrawDate.Date <= f.EndDate.Date);
				if (f.AmountFrom > 0) list = list.Where(p => p.Amount >= f.AmountFrom);
				if (f.AmountTo > 0) list = list.Where(p => p.Amount <= f.AmountTo);
			}
			return R.Ok(new SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Response
			{
				Info = list.OrderByDescending(p => p.WithdrawDate).Select(p => new PaymentHistoryV2Info
				{
					PaymentId = p.PaymentId, FromAccount = p.FromAccount, ToPayeeId = p.ToPayeeId, WithdrawDate = p.WithdrawDate,
					Amount = p.Amount, Memo = p.Memo, Frequency = p.Frequency, NumberOfPayments = p.NumberOfPayments, Status = p.Status
				}).ToList()
			});
		}
	}
}
