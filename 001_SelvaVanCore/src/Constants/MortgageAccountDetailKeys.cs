/*
 * Collects the mortgage loan detail labels as static read-only strings, each filled once from
 * StringServices.LocalizedString when the type initializes. With no static constructor, the
 * runtime may run these initializers at any point before the first field read, but each value is
 * then fixed for the life of the process. A throwing call leaves the whole class unusable through
 * TypeInitializationException.
 */
using SelvaVan.Core.Services;

namespace SelvaVan.Core.Constants
{
	public static class MortgageAccountDetailKeys
	{
		public static readonly string AccountLoanNumber = StringServices.LocalizedString("Loan Number");
		/// <summary>
		/// The label text keeps the parenthesised s so it covers one or several borrowers, while
		/// the co-borrower field below uses a singular label.
		/// </summary>
		public static readonly string AccountBorrowerName = StringServices.LocalizedString("Borrower Name(s)");
		public static readonly string AccountCoBorrowerName = StringServices.LocalizedString("Co-borrower Name");
		public static readonly string AccountPropertyAddress = StringServices.LocalizedString("Property Address");
		public static readonly string AccountLoanType = StringServices.LocalizedString("Loan Type");
		public static readonly string AccountFundingDate = StringServices.LocalizedString("Funding Date");
		public static readonly string AccountLoanTerm = StringServices.LocalizedString("Loan Term");
		public static readonly string AccountRemainingTerm = StringServices.LocalizedString("Remaining Term");
		public static readonly string AccountInterestRate = StringServices.LocalizedString("Interest Rate");
		public static readonly string AccountInterestType = StringServices.LocalizedString("Interest Type");
		public static readonly string AccountLoanAmount = StringServices.LocalizedString("Loan Amount");
		public static readonly string AccountCurrentPrincipalBalance = StringServices.LocalizedString("Current Principal Balance");
		public static readonly string AccountCurrentImpoundAccountBalance = StringServices.LocalizedString("Current Impound Account Balance");
		public static readonly string AccountPaymentAmount = StringServices.LocalizedString("Payment Amount");
		public static readonly string AccountImpoundPayment = StringServices.LocalizedString("Impound Payment");
		public static readonly string AccountCurrentLateCharges = StringServices.LocalizedString("Current Late Charges");
		public static readonly string AccountTotalUnpaidLateCharges = StringServices.LocalizedString("Total Unpaid Late Charges");
		public static readonly string AccountTotalPaymentAmount = StringServices.LocalizedString("Total Payment Amount");
		/// <summary>
		/// The credit card class names its similar field AccountNextPaymentDueDate and has Date in
		/// its label; this label has no Date, so the two classes produce different text.
		/// </summary>
		public static readonly string AccountNextPaymentDue = StringServices.LocalizedString("Next Payment Due");
		/// <summary>
		/// The YTD labels here are abbreviated, while the share account class spells out
		/// Year-To-Date, so text comparisons across the classes will not match these forms.
		/// </summary>
		public static readonly string AccountYTDPrincipalPaid = StringServices.LocalizedString("YTD Principal Paid");
		public static readonly string AccountYTDInterestPaid = StringServices.LocalizedString("YTD Interest Paid");
		public static readonly string AccountYTDTaxesPaid = StringServices.LocalizedString("YTD Taxes Paid");
		public static readonly string AccountYTDInsurancePaid = StringServices.LocalizedString("YTD Insurance Paid");
		public static readonly string AccountLastYearPrincipal = StringServices.LocalizedString("Last Year Principal");
		public static readonly string AccountLastYearInterest = StringServices.LocalizedString("Last Year Interest");
		public static readonly string AccountLastYearTaxesPaid = StringServices.LocalizedString("Last Year Taxes Paid");
		public static readonly string AccountLastYearInsurance = StringServices.LocalizedString("Last Year Insurance");
		public static readonly string AccountLoanOriginationDate = StringServices.LocalizedString("Loan Origination Date");
		public static readonly string AccountFirstPaymentDueDate = StringServices.LocalizedString("First Payment Due Date");
		public static readonly string AccountMaturityDate = StringServices.LocalizedString("Maturity Date");
		public static readonly string AccountOriginalLoanAmount = StringServices.LocalizedString("Original Loan Amount");
		/// <summary>
		/// The ampersand is passed as-is in the label text, so code comparing against this label
		/// must use the &amp; form rather than the word and.
		/// </summary>
		public static readonly string AccountPrincipalAndInterest = StringServices.LocalizedString("Principal & Interest");
		public static readonly string AccountScheduledPayment = StringServices.LocalizedString("Scheduled Payment");
		public static readonly string AccountPrincipalReceived = StringServices.LocalizedString("Principal Received");
		public static readonly string AccountInterestReceived = StringServices.LocalizedString("Interest Received");
		public static readonly string AccountEscrowBalance = StringServices.LocalizedString("Escrow Balance");
		/// <summary>
		/// The same label text appears in the credit card and share account classes; each class
		/// makes its own call, so each holds a separate field rather than sharing one value.
		/// </summary>
		public static readonly string AccountAldevoAddressPhoneNumber = StringServices.LocalizedString("Aldevo Address / Phone Number");
	}
}
