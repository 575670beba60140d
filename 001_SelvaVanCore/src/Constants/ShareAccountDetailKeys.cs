/*
 * Lists the share account detail labels, covering balances, interest figures, transfer counts,
 * contribution and maturity details, and card actions, as static read-only strings. Each is set
 * once from StringServices.LocalizedString with English label text during type initialization and
 * never changes afterwards. Initializers run in declaration order, and a failure in any one makes
 * every later access to the class throw TypeInitializationException.
 */
using SelvaVan.Core.Services;

namespace SelvaVan.Core.Constants
{
	public static class ShareAccountDetailKeys
	{
		public static readonly string AccountName = StringServices.LocalizedString("Account Name");
		public static readonly string AccountNickname = StringServices.LocalizedString("Nickname");
		public static readonly string AccountNumber = StringServices.LocalizedString("Account Number");
		/// <summary>
		/// The field name keeps the spelling Beneficiarys while its label text is Beneficiaries, so
		/// references must use the field name exactly as written.
		/// </summary>
		public static readonly string AccountBeneficiarys = StringServices.LocalizedString("Beneficiaries");
		public static readonly string AccountCurrentBalance = StringServices.LocalizedString("Current Balance");
		public static readonly string AccountAvailableBalance = StringServices.LocalizedString("Available Balance");
		public static readonly string AccountPrimaryAccountHolder = StringServices.LocalizedString("Primary Account Holder");
		public static readonly string AccountJointOwners = StringServices.LocalizedString("Joint Owners");
		public static readonly string AccountType = StringServices.LocalizedString("Account Type");
		public static readonly string AccountLastTransactionDate = StringServices.LocalizedString("Last Transaction Date");
		/// <summary>
		/// The fields named for dividends, from this one through AccountCurrentDividendRate, carry
		/// label text that says Interest instead, so the shown wording differs from the field
		/// names.
		/// </summary>
		public static readonly string AccountLastDividendEarned = StringServices.LocalizedString("Last Interest Earned");
		public static readonly string AccountYTDDividenEarned = StringServices.LocalizedString("Year-To-Date Interest Earned");
		public static readonly string AccountPreviousYTDDividendEarned = StringServices.LocalizedString("Previous Year Interest Earned");
		public static readonly string AccountCurrentDividendRate = StringServices.LocalizedString("Current Interest Rate");
		public static readonly string AccountOverdraftSource = StringServices.LocalizedString("Overdraft Sources");
		public static readonly string AccountCourtesyPayMonthToDate = StringServices.LocalizedString("Courtesy Pay month-to-date");
		public static readonly string AccountCourtesyYTD = StringServices.LocalizedString("Courtesy Year-To-Date");
		public static readonly string AccountCurrentAPY = StringServices.LocalizedString("Current Annual Percentage Yield");
		public static readonly string AccountNSFMonthToDate = StringServices.LocalizedString("NSF month-to-date");
		public static readonly string AccountNSFYTD = StringServices.LocalizedString("NSF Year-To-Date");
		public static readonly string AccountRoutingNumber = StringServices.LocalizedString("Routing Number");
		/// <summary>
		/// This label and the next differ only in made versus remaining, so editing the wording of
		/// one without the other leaves the pair inconsistent.
		/// </summary>
		public static readonly string AccountNumberOfElectronicTransfersMadeMonthToDate = StringServices.LocalizedString("No. of Electronic/Phone transfer made month-to-date");
		public static readonly string AccountNumberOfElectronicTransfersRemainingMonthToDate = StringServices.LocalizedString("No. of Electronic/Phone transfer remaining month-to-date");
		public static readonly string AccountAldevoAddressPhoneNumber = StringServices.LocalizedString("Aldevo Address / Phone Number");
		/// <summary>
		/// The contribution labels spell Year-to-Date with a lowercase to, unlike the Year-To-Date
		/// labels above, so the two forms are distinct strings.
		/// </summary>
		public static readonly string AccountContributionsYTD = StringServices.LocalizedString("Contributions Year-to-Date");
		public static readonly string AccountContributionsPriorYear = StringServices.LocalizedString("Contributions Made for Prior Year");
		public static readonly string AccountAllowableContributionsThisYear = StringServices.LocalizedString("Allowable Contribution This Year");
		public static readonly string AccountAuthorizedSigners = StringServices.LocalizedString("Authorized Signers");
		public static readonly string AccountOriginalDepositDate = StringServices.LocalizedString("Original Deposit Date");
		public static readonly string AccountOriginalDeposit = StringServices.LocalizedString("Original Deposit");
		public static readonly string AccountMaturityDate = StringServices.LocalizedString("Maturity Date");
		public static readonly string AccountDispositionAtMaturity = StringServices.LocalizedString("Disposition at Maturity");
		/// <summary>
		/// These four card action labels repeat the credit card class text exactly, but each class
		/// calls LocalizedString on its own, so they are separate fields that match only while both
		/// calls return the same result.
		/// </summary>
		public static readonly string AccountReportCardLostStolen = StringServices.LocalizedString("Report Card Lost / Stolen");
		public static readonly string AccountReplaceCard = StringServices.LocalizedString("Replace Card");
		public static readonly string AccountActivateCard = StringServices.LocalizedString("Activate Card");
		public static readonly string AccountNewCard = StringServices.LocalizedString("New Card");
	}
}
