/*
 * One payment-history entry; Frequency is serialized as the PaymentFrequencyType member name
 * through StringEnumConverter rather than as its numeric value.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel
{
    public class PaymentHistoryV2Info
	{
		public string PaymentId;
		public string FromAccount;
		public string ToPayeeId;
		public DateTime WithdrawDate;
		public decimal Amount;
		public string Memo;
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentFrequencyType Frequency;
		public int NumberOfPayments;
		public string Status;
	}
}
