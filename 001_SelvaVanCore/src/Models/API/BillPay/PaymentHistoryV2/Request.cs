/*
 * History query filtering by payee, StartDate to EndDate, and AmountFrom to AmountTo.
 */
using System;

namespace SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2
{
	public sealed class Request : BaseAPIRequest
	{
		public string PayeeId;
		public DateTime StartDate;
		public DateTime EndDate;
		public decimal AmountFrom;
		public decimal AmountTo;
	}
}
