namespace SelvaVan.Core.Constants
{
	/// <summary>
	/// Caption keys for the credit card detail screen. Being static readonly, each field can be set
	/// only by an initializer or a static constructor of this class, and never afterwards.
	/// </summary>
	public static class CreditCardAccountDetailKeys
	{
		public static readonly string AccountAvailable;
		public static readonly string AccountBalance;
		public static readonly string AccountCreditLimit;
		public static readonly string AccountPrimaryAccountHolder;
		public static readonly string AccountJointOwners;
		public static readonly string AccountName;
		public static readonly string AccountType;
		public static readonly string AccountNextPaymentDueDate;
		public static readonly string AccountMinimumPaymentDue;
		public static readonly string AccountLastPaymentDate;
		public static readonly string AccountLastStatementBalance;
		public static readonly string AccountAutoPaymentCategory;
		public static readonly string AccountMerchandiseAPR;
		public static readonly string AccountCashAdvanceAPR;
		public static readonly string AccountDateOfAutoTransfer;
		public static readonly string AccountCashAdvanceBalance;
		public static readonly string AccountCashAdvanceAmountAvailable;
		/// <summary>
		/// The same member name also appears on the mortgage and share classes. Each class holds
		/// its own field, so a value set here does not carry over to the others.
		/// </summary>
		public static readonly string AccountAldevoAddressPhoneNumber;
		public static readonly string AccountPointsAvailable;
		public static readonly string AccountPointsToExpire;
		public static readonly string AccountPointsExpirationDate;
		public static readonly string AccountReportCardLostStolen;
		public static readonly string AccountReplaceCard;
		public static readonly string AccountActivateCard;
		public static readonly string AccountNewCard;
		public static readonly string AvailableCashbackAmount;
		public static readonly string CashBackExpirationDate;
	}
}
