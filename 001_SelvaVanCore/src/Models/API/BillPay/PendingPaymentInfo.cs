/*
 * Bill-payment entry; unlike PaymentHistoryV2Info, its Frequency has no StringEnumConverter, so it
 * follows the serializer's default enum handling.
 */
using System;

namespace SelvaVan.Core.Models.API.BillPay
{
	public class PendingPaymentInfo
	{
		public string PaymentId;
		public string FromAccount;
		public string ToPayeeId;
		public DateTime WithdrawDate;
		public decimal Amount;
		public string Memo;
		public PaymentFrequencyType Frequency;
		public int NumberOfPayments;
		public string Status;
	}
}
