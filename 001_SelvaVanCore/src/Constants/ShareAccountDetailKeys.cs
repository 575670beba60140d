namespace SelvaVan.Core.Constants
{
	/// <summary>
	/// Caption keys for share (savings and checking) account screens. These are static readonly, so
	/// each value is fixed once the type is initialized.
	/// </summary>
	public static class ShareAccountDetailKeys
	{
		public static readonly string AccountName;
		public static readonly string AccountNickname;
		public static readonly string AccountNumber;
		/// <summary>
		/// The spelling of this name is part of the public surface. Renaming it breaks every caller
		/// that refers to it.
		/// </summary>
		public static readonly string AccountBeneficiarys;
		public static readonly string AccountCurrentBalance;
		public static readonly string AccountAvailableBalance;
		public static readonly string AccountPrimaryAccountHolder;
		public static readonly string AccountJointOwners;
		public static readonly string AccountType;
		public static readonly string AccountLastTransactionDate;
		public static readonly string AccountLastDividendEarned;
		/// <summary>
		/// This member name is spelled differently from AccountPreviousYTDDividendEarned. Callers
		/// must use the exact name as declared.
		/// </summary>
		public static readonly string AccountYTDDividenEarned;
		public static readonly string AccountPreviousYTDDividendEarned;
		public static readonly string AccountCurrentDividendRate;
		public static readonly string AccountOverdraftSource;
		public static readonly string AccountCourtesyPayMonthToDate;
		public static readonly string AccountCourtesyYTD;
		public static readonly string AccountCurrentAPY;
		public static readonly string AccountNSFMonthToDate;
		public static readonly string AccountNSFYTD;
		public static readonly string AccountRoutingNumber;
		public static readonly string AccountNumberOfElectronicTransfersMadeMonthToDate;
		public static readonly string AccountNumberOfElectronicTransfersRemainingMonthToDate;
		public static readonly string AccountAldevoAddressPhoneNumber;
		public static readonly string AccountContributionsYTD;
		public static readonly string AccountContributionsPriorYear;
		public static readonly string AccountAllowableContributionsThisYear;
		public static readonly string AccountAuthorizedSigners;
		public static readonly string AccountOriginalDepositDate;
		public static readonly string AccountOriginalDeposit;
		public static readonly string AccountMaturityDate;
		public static readonly string AccountDispositionAtMaturity;
		/// <summary>
		/// The card action members duplicate those on CreditCardAccountDetailKeys, but they are
		/// separate fields on a separate type.
		/// </summary>
		public static readonly string AccountReportCardLostStolen;
		public static readonly string AccountReplaceCard;
		public static readonly string AccountActivateCard;
		public static readonly string AccountNewCard;
	}
}
