/*
 * Credit card payment details: linked checking, savings and routing data, current and statement
 * balances, the minimum due and next due date, plus flags for recurring or external account setup
 * and for the chosen payment option.
 */
using System;

namespace SelvaVan.Core.Models.API.CardManagement.CreditCardPayment
{
	public class PaymentInfo
	{
		public string CardNumber { get; set; }
		public string CheckingAccount { get; set; }
		public string SavingsAccount { get; set; }
		public string RoutingNumber { get; set; }
		public string FinancialInstitutionName { get; set; }
		public decimal CurrentBalance { get; set; }
		public decimal LastStatementBalAmount { get; set; }
		public decimal MinimumPaymentDueAmount { get; set; }
		public DateTime NextPaymentDueDate { get; set; }
		public bool HasRecurringPaymentSetup { get; set; }
		public bool HasExternalAccountSetup { get; set; }
		/// <summary>
		/// The IsPaying flags name the payment choice: statement balance, minimum payment, fixed
		/// amount or outstanding balance.
		/// </summary>
		public bool IsPayingStatementBalance { get; set; }
		public bool IsPayingMinimumPayment { get; set; }
		public bool IsPayingFixedAmount { get; set; }
		public bool IsPayingOutstandingBalance { get; set; }
		public bool IsMakingRecurringPaymentUsingChecking { get; set; }
		public bool IsMakingRecurringPaymentUsingSavings { get; set; }
	}
}
