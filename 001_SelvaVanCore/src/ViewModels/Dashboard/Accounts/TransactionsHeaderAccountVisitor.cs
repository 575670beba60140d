/*
 * Builds the account header shown above a transaction list for each kind of account info. A header
 * holds a description, a primary detail, a caption, a detail line and an account state. Callers
 * use the shared Instance. Each Visit overload checks the account's flags in a fixed order and
 * hands off to a private builder. Investment accounts, and mortgages or loans that match no flag,
 * give null. Money amounts are formatted as currency with Constants.Culture.USEnglish, so the
 * output does not depend on the device's culture.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	using SelvaVan.Core.Constants;
	using Models.API.Account;
	using static Services.StringServices;
	using static AccountVisitors;

	public class TransactionsHeaderAccountVisitor : AccountVisitor<AccountHeaderViewModel>
	{
		/// <summary>
		/// This is the one shared instance. The class keeps no other fields, so callers share no
		/// per-call state.
		/// </summary>
		static readonly TransactionsHeaderAccountVisitor instance
			= new TransactionsHeaderAccountVisitor();

		public static TransactionsHeaderAccountVisitor Instance => instance;

		/// <summary>
		/// Credit card headers are always OnTime. The available balance is formatted with "C" in US
		/// English, so 1234.5 becomes "$1,234.50" after the label and AccountStrings.Space.
		/// </summary>
		public AccountHeaderViewModel Visit(CreditCardInfo info)
			=> new AccountHeaderViewModel(info.Description,
			                              GetPrimaryDetail(info),
			                              LocalizedString("BalanceUpperCase"),
			                              LocalizedString("AvailableBalanceUpperCase") + AccountStrings.Space
			                              + info.AvailableBalance.ToString("C", Constants.Culture.USEnglish),
			                              state: AccountState.OnTime);

		/// <summary>
		/// IsFICS is checked before IsDMI, so a mortgage with both flags gets the first header. A
		/// mortgage with neither flag returns null, and callers must handle that.
		/// </summary>
		public AccountHeaderViewModel Visit(MortgageInfo info)
		{
			var isFICS = info.IsFICS;
			var isDMI = info.IsDMI;

			if (isFICS)
				return CreateMortgageHeader(info);

			if (isDMI)
				return CreateMortgageDMIHeader(info);

			return null;
		}

		/// <summary>
		/// NextPaymentDate is inserted with its default string form directly after the localized
		/// label, with no separator between them.
		/// </summary>
		AccountHeaderViewModel CreateMortgageHeader(MortgageInfo mortgage)
			=> new AccountHeaderViewModel(mortgage.Description,
			                              GetPrimaryDetail(mortgage),
			                              LocalizedString("AmountDueUpperCase"),
			                              $"{LocalizedString("DueDateUpperCase")}{mortgage.NextPaymentDate}",
			                              state: AccountState.OnTime);

		AccountHeaderViewModel CreateMortgageDMIHeader(MortgageInfo mortgage)
			=> new AccountHeaderViewModel(mortgage.Description,
			                              GetPrimaryDetail(mortgage),
			                              LocalizedString("BillPayUpperCase"),
			                              $"{LocalizedString("NEXT_BILL_DATE_UpperCase")}{mortgage.NextPaymentDate}",
			                              state: AccountState.OnTime);

		/// <summary>
		/// Investment accounts get no header. This overload always returns null.
		/// </summary>
		public AccountHeaderViewModel Visit(InvestmentInfo info)
		{
			return null;
		}

		/// <summary>
		/// Placeholder shown while account data is loading. The description is empty, and the empty
		/// fifth argument fills the account-holder slot that the other builders pass
		/// PrimaryAccountHolder into.
		/// </summary>
		public AccountHeaderViewModel Visit(LoadingAccountInfo info)
		{
			return new AccountHeaderViewModel(string.Empty,
			                                  LocalizedString("LoadingSummaryUpperCase"),
			                                  LocalizedString("BalanceUpperCase"),
			                                  LocalizedString("AvailableBalanceUpperCase"),
			                                  string.Empty,
			                                  AccountState.Loading);
		}

		/// <summary>
		/// The closed check comes first, so a closed loan shows the closed placeholders whatever
		/// its type flags. IsLoan and IsHelocFixedRate are checked before IsHeloc and
		/// IsHelocInterestOnly. A loan matching none of them returns null.
		/// </summary>
		public AccountHeaderViewModel Visit(LoanInfo info)
		{
			if (info.IsClosed)
				return new AccountHeaderViewModel(info.Description,
				                                  AccountStrings.ClosedPlaceholder,
				                                  string.Empty,
				                                  AccountStrings.AccountClosedPlaceholder,
				                                  state: AccountState.OnTime);

			if (info.IsLoan || info.IsHelocFixedRate)
				return CreateLoanHeader(info);

			if (info.IsHeloc || info.IsHelocInterestOnly)
				return CreateHelocHeader(info);

			return null;
		}

		/// <summary>
		/// PaymentDueDate is added after the label and a space using its default string form.
		/// </summary>
		AccountHeaderViewModel CreateLoanHeader(LoanInfo loan)
			=> new AccountHeaderViewModel(loan.Description,
			                              GetPrimaryDetail(loan),
			                              LocalizedString("PaymentDueUpperCase"),
			                              LocalizedString("DueDateUpperCase") + AccountStrings.Space + loan.PaymentDueDate,
			                              state: AccountState.OnTime);

		/// <summary>
		/// The available balance is formatted as US currency and joined to the label with
		/// AccountStrings.Warning.
		/// </summary>
		AccountHeaderViewModel CreateHelocHeader(LoanInfo loan)
			=> new AccountHeaderViewModel(loan.Description,
			                              GetPrimaryDetail(loan),
			                              LocalizedString("LineOfCreditUpperCase"),
			                              LocalizedString("AvailableBalanceUpperCase") + AccountStrings.Warning
			                              + loan.AvailableBalance.ToString("C",
			                                                               Constants.Culture.USEnglish),
			                              state: AccountState.OnTime);

		/// <summary>
		/// The closed check runs first. After it, HSA, certificate, retirement and retirement
		/// certificate are tried in that order, so an account with several flags gets the first
		/// match. Any other share falls through to the member share header, so this overload never
		/// returns null.
		/// </summary>
		public AccountHeaderViewModel Visit(ShareInfo info)
		{
			if (info.IsClosed)
				return new AccountHeaderViewModel(info.Description,
				                                  AccountStrings.ClosedPlaceholder,
				                                  string.Empty,
				                                  AccountStrings.AccountClosedPlaceholder,
				                                  info.PrimaryAccountHolder,
				                                  AccountState.Loading);

			if (info.IsHSA)
				return CreateHSAHeader(info);

			if (info.IsCertificate)
				return CreateCertificateHeader(info);

			if (info.IsRetirement)
				return CreateRetirementHeader(info);

			if (info.IsRetirementCertificate)
				return CreateRetiCertHeader(info);

			return CreateMemberShareHeader(info);
		}

		/// <summary>
		/// Every ShareInfo builder sets the state the same way: a negative AvailableBalance gives
		/// Overdue, and anything else gives Loading. For example, -0.01 gives Overdue, and 0 or
		/// 25.00 gives Loading.
		/// </summary>
		AccountHeaderViewModel CreateHSAHeader(ShareInfo share)
			=> new AccountHeaderViewModel(share.Description,
			                              GetPrimaryDetail(share),
			                              LocalizedString("AvailableBalanceUpperCase"),
			                              LocalizedString("MarkedAs") + AccountStrings.Space
			                              + share.AvailableBalance.ToString("C", Constants.Culture.USEnglish),
			                              share.PrimaryAccountHolder,
			                              state: (share.AvailableBalance < 0m ?
			                                      AccountState.Overdue : AccountState.Loading));

		/// <summary>
		/// The account value shown here is AvailableBalance in US currency format, joined to the
		/// label with AccountStrings.Warning.
		/// </summary>
		AccountHeaderViewModel CreateCertificateHeader(ShareInfo share)
			=> new AccountHeaderViewModel(share.Description,
			                              GetPrimaryDetail(share),
			                              LocalizedString("CertificateUpperCase"),
			                              LocalizedString("AccountValueUpperCase")
			                              + AccountStrings.Warning
			                              + share.AvailableBalance.ToString("C", Constants.Culture.USEnglish),
			                              share.PrimaryAccountHolder,
			                              state: (share.AvailableBalance < 0m ?
			                                      AccountState.Overdue : AccountState.Loading));

		AccountHeaderViewModel CreateRetirementHeader(ShareInfo share)
			=> new AccountHeaderViewModel(share.Description,
			                              GetPrimaryDetail(share),
			                              LocalizedString("ROTH IRA"),
			                              LocalizedString("AvailableBalanceUpperCase")
			                              + AccountStrings.Warning
			                              + share.AvailableBalance.ToString("C", Constants.Culture.USEnglish),
			                              share.PrimaryAccountHolder,
			                              state: (share.AvailableBalance < 0m ?
			                                      AccountState.Overdue : AccountState.Loading));

		/// <summary>
		/// Same layout as the certificate header; only the caption key differs.
		/// </summary>
		AccountHeaderViewModel CreateRetiCertHeader(ShareInfo share)
			=> new AccountHeaderViewModel(share.Description,
			                              GetPrimaryDetail(share),
			                              LocalizedString("RetirementCertificateUpperCase"),
			                              LocalizedString("AccountValueUpperCase")
			                              + AccountStrings.Warning
			                              + share.AvailableBalance.ToString("C", Constants.Culture.USEnglish),
			                              share.PrimaryAccountHolder,
			                              state: (share.AvailableBalance < 0m ?
			                                      AccountState.Overdue : AccountState.Loading));

		/// <summary>
		/// The amount shown is Balance, but the state is still decided by AvailableBalance. So a
		/// share with a Balance of 50.00 and an AvailableBalance of -5.00 shows $50.00 and is
		/// marked Overdue.
		/// </summary>
		AccountHeaderViewModel CreateMemberShareHeader(ShareInfo share)
			=> new AccountHeaderViewModel(share.Description,
			                              GetPrimaryDetail(share),
			                              LocalizedString("TotalUpperCase"),
			                              LocalizedString("BalanceUpperCase")
			                              + AccountStrings.Sign
			                              + share.Balance.ToString("C", Constants.Culture.USEnglish),
			                              share.PrimaryAccountHolder,
			                              state: (share.AvailableBalance < 0m ?
			                                      AccountState.Overdue : AccountState.Loading));
	}
}
