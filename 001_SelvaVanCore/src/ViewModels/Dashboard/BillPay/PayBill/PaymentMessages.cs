/*
 * Types for bill payment screens. Two small account holders expose their description through the
 * Table from/to interfaces. Two messenger messages announce either a deleted pending payment, by
 * its id, or an updated one together with its frequency.
 */
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	public class PaymentFromAccount : Table.IFromAccount
	{
		public PaymentFromAccount(string description)
		{
			Description = description;
		}

		public string Description { get; set; }

		public string AccountId { get; set; }

		/// <summary>
		/// The explicit interface implementation means FromDescription is reachable only through
		/// Table.IFromAccount and always mirrors Description.
		/// </summary>
		string Table.IFromAccount.FromDescription => Description;
	}

	public class PaymentToAccount : Table.IToAccount
	{
		public PaymentToAccount(string description)
		{
			Description = description;
		}

		public string Description { get; set; }

		public string PayeeId { get; set; }

		string Table.IToAccount.ToDescription => Description;
	}

	// Delete Payment Message
	public sealed class PaymentDeletedMessage : MvxMessage
	{
		/// <summary>
		/// The empty default is overwritten by the constructor, so a null paymentId leaves this
		/// null.
		/// </summary>
		public string PendingPaymentId = "";

		public PaymentDeletedMessage(object sender, string paymentId) : base(sender)
		{
		    PendingPaymentId = paymentId;
		}
	}

	// Pending Payment Updated
	public sealed class PaymentUpdatedMessage : MvxMessage
	{
		public PendingPaymentInfo PendingPaymentInfo;
		public PaymentFrequency Frequency;
		public PaymentUpdatedMessage(object sender, PendingPaymentInfo paymentInfo, PaymentFrequency frequency) : base(sender)
		{
			PendingPaymentInfo = paymentInfo;
			Frequency = frequency;
		}
	}
}
