/*
 * Credit card payment request holding the amount and frequency, flags for which amount is paid,
 * and the funding source.
 */
using SelvaVan.Core.Models.API.Transfer.Accounts;

namespace SelvaVan.Core.Models.API.CardManagement.CreditCardPayment
{
	public class Request : BaseAPIRequest
	{
		public string CardNumber { get; set; }
		public decimal PaymentAmount { get; set; }
		public string PaymentFrequency { get; set; }
		public bool IsPayingStatementBalance { get; set; }
		public bool IsPayingMinimumPayment { get; set; }
		public bool IsPayingFixedAmount { get; set; }
		public bool IsPayingOutstandingBalance { get; set; }
		/// <summary>
		/// Both an internal SourceAccount and raw checking, savings and routing fields exist here;
		/// PaymentSourceType is a free-form string.
		/// </summary>
		public bool IsInternal { get; set; }
		public TransferAccountInfo SourceAccount { get; set; }
		public string CheckingAccount { get; set; }
		public string SavingsAccount { get; set; }
		public string RoutingNumber { get; set; }
		public string PaymentSourceType { get; set; }
	}
}
