namespace SelvaVan.Core.Constants
{
	/// <summary>
	/// Caption keys for the mortgage detail screen. The fields are static readonly, so they cannot
	/// be reassigned after type initialization.
	/// </summary>
	public static class MortgageAccountDetailKeys
	{
		public static readonly string AccountLoanNumber;
		public static readonly string AccountBorrowerName;
		public static readonly string AccountCoBorrowerName;
		public static readonly string AccountPropertyAddress;
		public static readonly string AccountLoanType;
		public static readonly string AccountFundingDate;
		public static readonly string AccountLoanTerm;
		public static readonly string AccountRemainingTerm;
		public static readonly string AccountInterestRate;
		public static readonly string AccountInterestType;
		public static readonly string AccountLoanAmount;
		public static readonly string AccountCurrentPrincipalBalance;
		public static readonly string AccountCurrentImpoundAccountBalance;
		public static readonly string AccountPaymentAmount;
		public static readonly string AccountImpoundPayment;
		public static readonly string AccountCurrentLateCharges;
		public static readonly string AccountTotalUnpaidLateCharges;
		public static readonly string AccountTotalPaymentAmount;
		public static readonly string AccountNextPaymentDue;
		/// <summary>
		/// The YTD members and the LastYear members below are separate keys. A screen that shows
		/// both years reads from two fields, not one.
		/// </summary>
		public static readonly string AccountYTDPrincipalPaid;
		public static readonly string AccountYTDInterestPaid;
		public static readonly string AccountYTDTaxesPaid;
		public static readonly string AccountYTDInsurancePaid;
		public static readonly string AccountLastYearPrincipal;
		public static readonly string AccountLastYearInterest;
		public static readonly string AccountLastYearTaxesPaid;
		public static readonly string AccountLastYearInsurance;
		public static readonly string AccountLoanOriginationDate;
		public static readonly string AccountFirstPaymentDueDate;
		public static readonly string AccountMaturityDate;
		public static readonly string AccountOriginalLoanAmount;
		public static readonly string AccountPrincipalAndInterest;
		public static readonly string AccountScheduledPayment;
		public static readonly string AccountPrincipalReceived;
		public static readonly string AccountInterestReceived;
		/// <summary>
		/// AccountEscrowBalance and AccountCurrentImpoundAccountBalance are distinct fields.
		/// Reading one gives no value for the other.
		/// </summary>
		public static readonly string AccountEscrowBalance;
		public static readonly string AccountAldevoAddressPhoneNumber;
	}
}
