/*
 * Holds the bill payment being built across the pay-bill steps: source account, payee, dates,
 * amount, frequency, number of payments and memo. Create stores each new container behind a static
 * weak reference exposed as Current. Most setters publish a ReviewPayBillViewModel message through
 * Messenger so the review screen can follow changes. Some values depend on others being set first:
 * DateInfo before PaymentDate, and ToPayee before Memo.
 */
using System;
using System.Collections.Generic;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Models.API.BillPay.BillpayDates;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	public class PaymentContainer : WorkflowContainer
	{
		/// <summary>
		/// A weak reference does not keep the container alive, so a caller must hold a strong
		/// reference for Current to keep returning it.
		/// </summary>
		private static WeakReference<PaymentContainer> _current;

		public static PaymentContainer Current
		{
			// Yields null when Create has never been called.
			get { return _current != null ? _current.Get() : null; }
			private set { _current = new WeakReference<PaymentContainer>(value); }
		}

		public static WorkflowContainerToken Create()
		{
			var container = new PaymentContainer();
			// Each Create replaces Current, so only the most recently created payment is reachable
			// through it.
			Current = container;

			return WorkflowContainerToken.For(container);
		}

		private PaymentContainer()
		{
		}

		private AccountFrom _fromAccount;
		public AccountFrom FromAccount
		{
			get { return _fromAccount; }
			set
			{
				_fromAccount = value;
				// Every assignment publishes, even when the value is unchanged.
				Messenger.Publish(new ReviewPayBillViewModel.FromAccountMessage(this, value));
			}
		}

		private BillPayee _toAccount;
		public BillPayee ToPayee
		{
			get { return _toAccount; }
			set
			{
				_toAccount = value;
				Messenger.Publish(new ReviewPayBillViewModel.ToPayeeMessage(this, value));
			}
		}

		/// <summary>
		/// A plain field with no message; it must be assigned before PaymentDate, whose setter
		/// calls CalculatePostDate on it.
		/// </summary>
		public BillpayDateInfo DateInfo;

		private DateTime _paymentDate;

		public DateTime PaymentDate
		{
			get { return _paymentDate; }
			set
			{
				_paymentDate = value;

				// The delivery date can only be changed here, derived from the new payment date.
				ExpectedDeliveryDate = DateInfo.CalculatePostDate(value, false);

				// The message carries the ExpectedDeliveryDate just computed for this payment date.
				Messenger.Publish(new ReviewPayBillViewModel.PaymentDateMessage(this, _paymentDate, ExpectedDeliveryDate));

			}

		}

		private DateTime _expectedDeliveryDate;

		public DateTime ExpectedDeliveryDate
		{
			get { return _expectedDeliveryDate; }
			private set { _expectedDeliveryDate = value; }
		}

		private decimal _paymentAmount;
		public decimal PaymentAmount
		{
			get { return _paymentAmount; }
			set
			{
				_paymentAmount = value;
				Messenger.Publish(new ReviewPayBillViewModel.PaymentAmountMessage(this, value));
			}
		}

		private IList<PaymentFrequency> _availableFrequencies;
		public IList<PaymentFrequency> AvailableFrequencies
		{
			get { return _availableFrequencies; }
			set
			{
				// Unlike the other settable values, changing the available frequencies publishes
				// no message.
				_availableFrequencies = value;
			}
		}

		private PaymentFrequency _currentFrequency;
		public PaymentFrequency CurrentFrequency
		{
			get { return _currentFrequency; }
			set
			{
				_currentFrequency = value;
				Messenger.Publish(new ReviewPayBillViewModel.PaymentFrequencyMessage(this, value));
			}
		}

		private int _numberOfPayments;
		public int NumberOfPayments
		{
			get { return _numberOfPayments; }
			set
			{
				_numberOfPayments = value;
				Messenger.Publish(new ReviewPayBillViewModel.NumberOfPaymentsMessage(this, value));
			}
		}

		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		private string _memo = "";
		public string Memo
		{
			get { return _memo; }
			set
			{
				// Memos are ignored for electronic (draft) payees: no change is made and no message is sent.
				// ToPayee must be set first.
				if (ToPayee.PaymentMethod == PaymentMethod.ELECTRONIC)
					return;

				_memo = value;

				Messenger.Publish(new ReviewPayBillViewModel.MemoMessage(this, value));
			}
		}
	}
}
