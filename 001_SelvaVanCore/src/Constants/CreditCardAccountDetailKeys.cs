/*
 * Holds the credit card detail labels as static read-only strings, each set once from
 * StringServices.LocalizedString with an English label text. The initializers run in declaration
 * order when the type is first initialized, and every field then keeps that first result for the
 * life of the process. If any call throws, the type initializer fails and every later access to
 * the class throws TypeInitializationException.
 */
using SelvaVan.Core.Services;

namespace SelvaVan.Core.Constants
{
	public static class CreditCardAccountDetailKeys
	{
		public static readonly string AccountAvailable = StringServices.LocalizedString("Available");
		public static readonly string AccountBalance = StringServices.LocalizedString("Balance");
		public static readonly string AccountCreditLimit = StringServices.LocalizedString("Credit Limit");
		public static readonly string AccountPrimaryAccountHolder = StringServices.LocalizedString("Primary Account Holder");
		/// <summary>
		/// The label text is singular, Joint Owner, while the share account class uses Joint Owners
		/// for its field of the same name, so the two values can differ.
		/// </summary>
		public static readonly string AccountJointOwners = StringServices.LocalizedString("Joint Owner");
		public static readonly string AccountName = StringServices.LocalizedString("Account Name");
		public static readonly string AccountType = StringServices.LocalizedString("Account Type");
		public static readonly string AccountNextPaymentDueDate = StringServices.LocalizedString("Next Payment Due Date");
		/// <summary>
		/// The field name ends in Due but its label text is only Minimum Payment, so search by the
		/// text when matching what is shown.
		/// </summary>
		public static readonly string AccountMinimumPaymentDue = StringServices.LocalizedString("Minimum Payment");
		public static readonly string AccountLastPaymentDate = StringServices.LocalizedString("Last Payment Date");
		public static readonly string AccountLastStatementBalance = StringServices.LocalizedString("Last Statement Balance");
		public static readonly string AccountAutoPaymentCategory = StringServices.LocalizedString("Auto Payment Category");
		public static readonly string AccountMerchandiseAPR = StringServices.LocalizedString("Merchandise APR");
		public static readonly string AccountCashAdvanceAPR = StringServices.LocalizedString("Cash Advance APR");
		public static readonly string AccountDateOfAutoTransfer = StringServices.LocalizedString("Date of Auto Transfer");
		public static readonly string AccountCashAdvanceBalance = StringServices.LocalizedString("Cash Advance Balance");
		public static readonly string AccountCashAdvanceAmountAvailable = StringServices.LocalizedString("Cash Advance Amount Available");
		public static readonly string AccountAldevoAddressPhoneNumber = StringServices.LocalizedString("Aldevo Address / Phone Number");
		public static readonly string AccountPointsAvailable = StringServices.LocalizedString("Points Available");
		public static readonly string AccountPointsToExpire = StringServices.LocalizedString("Points To Expire");
		public static readonly string AccountPointsExpirationDate = StringServices.LocalizedString("Points Expiration Date");
		public static readonly string AccountReportCardLostStolen = StringServices.LocalizedString("Report Card Lost / Stolen");
		public static readonly string AccountReplaceCard = StringServices.LocalizedString("Replace Card");
		public static readonly string AccountActivateCard = StringServices.LocalizedString("Activate Card");
		public static readonly string AccountNewCard = StringServices.LocalizedString("New Card");
		/// <summary>
		/// This field and the next drop the Account prefix the other fields use, so a search for
		/// Account-prefixed names will miss them.
		/// </summary>
		public static readonly string AvailableCashbackAmount = StringServices.LocalizedString("Available Cash Back");
		public static readonly string CashBackExpirationDate = StringServices.LocalizedString("Cash Back Expiration Date");
	}
}
