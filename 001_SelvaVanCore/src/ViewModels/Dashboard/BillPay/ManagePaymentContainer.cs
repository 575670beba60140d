/*
 * Holds one bill payment being edited and broadcasts each change. Create builds a container,
 * records it as the static Current and returns a token for it. Most setters store their value and
 * publish a matching message through Messenger. Setting PaymentDate also derives the expected
 * delivery date from DateInfo, so DateInfo must be assigned before it.
 */
using System;
using System.Collections.Generic;

using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Models.API.BillPay.BillpayDates;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay
{
	public class ManagePaymentContainer : WorkflowContainer
	{
		/// <summary>
		/// The reference is held weakly, so this static field does not keep a container alive.
		/// </summary>
		static WeakReference<ManagePaymentContainer> _current;
		AccountFrom _fromAccount;
		BillPayee _toPayee;
		DateTime _paymentDate;
		DateTime _expectedDeliveryDate;
		decimal _paymentAmount;
		IList<PaymentFrequency> _availableFrequencies;
		PaymentFrequency _currentFrequency;

		// Data returned by API backend
		public BillpayDateInfo DateInfo;

		public static ManagePaymentContainer Current
		{
			get
			{
				var containerReference = _current;
				// Before the first Create there is no reference, so Current is null.
				if (containerReference == null)
				{
					return null;
				}
				return containerReference.Get<ManagePaymentContainer>();
			}
			private set => _current = new WeakReference<ManagePaymentContainer>(value);
		}

		public static ManageContainerToken Create()
		{
			var container = new ManagePaymentContainer();

			Current = container;
			return ManageContainerToken.For(container);
		}

		/// <summary>
		/// A private constructor means every container comes from Create, which records it as
		/// Current.
		/// </summary>
		ManagePaymentContainer()
		{}

		public AccountFrom FromAccount
		{
			get => this._fromAccount;
			set
			{
				this._fromAccount = value;
				Messenger.Publish(new ReviewPayBillViewModel.FromAccountMessage(this, value));
			}
		}

		public BillPayee ToPayee
		{
			get => this._toPayee;
			set
			{
				this._toPayee = value;
				Messenger.Publish(new ReviewPayBillViewModel.ToPayeeMessage(this, value));
			}
		}

		public DateTime PaymentDate
		{
			get => this._paymentDate;
			set
			{
				this._paymentDate = value;
				// The delivery date is recomputed on each change and sent in the same message as
				// the payment date.
				this.ExpectedDeliveryDate = DateInfo.CalculatePostDate(value, true);
				Messenger.Publish(new ReviewPayBillViewModel.PaymentDateMessage(this, this._paymentDate, this.ExpectedDeliveryDate));
			}
		}

		public DateTime ExpectedDeliveryDate
		{
			get => this._expectedDeliveryDate;
			// With a private setter, the delivery date can only change through PaymentDate.
			private set => this._expectedDeliveryDate = value;
		}

		public decimal PaymentAmount
		{
			get => this._paymentAmount;
			set
			{
				this._paymentAmount = value;
				Messenger.Publish(new ReviewPayBillViewModel.PaymentAmountMessage(this, value));
			}
		}

		public IList<PaymentFrequency> AvailableFrequencies
		{
			get => this._availableFrequencies;
			// Unlike the other setters, this one publishes no message.
			set => this._availableFrequencies = value;
		}

		public PaymentFrequency CurrentFrequency
		{
			get => this._currentFrequency;
			set
			{
				this._currentFrequency = value;
				Messenger.Publish(new ReviewPayBillViewModel.PaymentFrequencyMessage(this, value));
			}
		}
	}
}
