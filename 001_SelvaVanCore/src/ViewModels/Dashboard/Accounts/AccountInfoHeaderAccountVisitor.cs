/*
 * Maps each account info type to the header view model shown above an account, with one Visit
 * overload per type under the AccountVisitor<AccountHeaderViewModel> contract. Most overloads pair
 * the account description with a rate and a localized detail line. In several of them the detail
 * line ends with an amount formatted as currency using the USEnglish culture, so it does not
 * follow the device culture. Loading and investment accounts get placeholder headers with
 * AccountState.NoImage, and the loan and share overloads branch on account flags to choose their
 * wording.
 */
using SelvaVan.Core.Models.API.Account;

using static SelvaVan.Core.Constants.AccountStrings;
using static SelvaVan.Core.Constants.Culture;
using static SelvaVan.Core.Services.StringServices;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class AccountInfoHeaderAccountVisitor : AccountVisitor<AccountHeaderViewModel>
	{
		/// <summary>
		/// The class holds no instance fields, so one shared instance can serve every caller.
		/// </summary>
		public static AccountInfoHeaderAccountVisitor Instance => instance;

		static readonly AccountInfoHeaderAccountVisitor instance = new AccountInfoHeaderAccountVisitor();

		/// <summary>
		/// The rate slot shows the merchandise APR, while the detail line puts the cash-advance APR
		/// before its localized label, joined by a space.
		/// </summary>
		public AccountHeaderViewModel Visit (CreditCardInfo info) =>
			new AccountHeaderViewModel (info.Description, info.MerchandiseApr, LocalizedString ("HeaderTitleAccruingInterest"),
			                            info.CashAdvApr + " " + LocalizedString ("HeaderDetailCashInterest"), null, AccountState.Regular);

		public AccountHeaderViewModel Visit (MortgageInfo info) =>
			new AccountHeaderViewModel (info.Description, info.EffectiveInterestRate, LocalizedString ("HeaderTitleCurrentlyRateIs"),
			                            LocalizedString ("HeaderTitleNextPayment") + " " + info.ScheduledPayment.ToString ("C", USEnglish), null, AccountState.Regular);

		/// <summary>
		/// Investments get an all-empty header, so only the NoImage state carries information.
		/// </summary>
		public AccountHeaderViewModel Visit (InvestmentInfo info) => new AccountHeaderViewModel ("", "", "", "", "", AccountState.NoImage);

		/// <summary>
		/// Used while account data is still loading, so every text comes from localized loading
		/// strings and no description is given.
		/// </summary>
		public AccountHeaderViewModel Visit (LoadingAccountInfo info) =>
			new AccountHeaderViewModel ("", LocalizedString ("HeaderTitleLoadingRate"), LocalizedString ("HeaderTitleGettingCurrentRate"),
			                            LocalizedString ("HeaderTitleLoadingRate"), "", AccountState.NoImage);

		/// <summary>
		/// Flags are tested in a fixed order and the first true one wins, so a closed account shows
		/// the closed placeholders even if other flags are set. IsLoan and IsHelocFixedRate show
		/// the next payment amount, while IsHeloc and IsHelocInterestOnly show interest paid year
		/// to date. An account with none of these flags keeps its rate but gets an empty detail and
		/// NoImage.
		/// </summary>
		public AccountHeaderViewModel Visit (LoanInfo info) {
			if (info.IsClosed) return new AccountHeaderViewModel (info.Description, ClosedPlaceholder, "", AccountClosedPlaceholder, null, AccountState.Regular);
			if (info.IsLoan) return new AccountHeaderViewModel (info.Description, info.InterestRate, LocalizedString ("HeaderTitleCurrentlyRateIs"),
			                                                    LocalizedString ("HeaderTitleNextPayment") + " " + info.PaymentAmount.ToString ("C", USEnglish), null, AccountState.Regular);
			if (info.IsHelocFixedRate) return new AccountHeaderViewModel (info.Description, info.InterestRate, LocalizedString ("HeaderTitleCurrentlyRateIs"),
			                                                              LocalizedString ("HeaderTitleNextPayment") + " " + info.PaymentAmount.ToString ("C", USEnglish), null, AccountState.Regular);
			if (info.IsHeloc) return new AccountHeaderViewModel (info.Description, info.InterestRate, LocalizedString ("HeaderTitleCurrentlyRateIs"),
			                                                     LocalizedString ("HeaderTitleInterestPaid") + " " + info.InterestYearToDate.ToString ("C", USEnglish), null, AccountState.Regular);
			if (info.IsHelocInterestOnly) return new AccountHeaderViewModel (info.Description, info.InterestRate, LocalizedString ("HeaderTitleCurrentlyRateIs"),
			                                                                 LocalizedString ("HeaderTitleInterestPaid") + " " + info.InterestYearToDate.ToString ("C", USEnglish), null, AccountState.Regular);
			return new AccountHeaderViewModel (info.Description, info.InterestRate, LocalizedString ("HeaderTitleCurrentlyRateIs"), "", "", AccountState.NoImage);
		}

		public AccountHeaderViewModel Visit (ShareInfo info) {
			// Closed shares still pass the primary account holder, whereas closed loans pass null
			// in that slot.
			if (info.IsClosed) return new AccountHeaderViewModel (info.Description, ClosedPlaceholder, "", AccountClosedPlaceholder, info.PrimaryAccountHolder, AccountState.NoImage);
			// The state depends on the sign of AvailableBalance: 0 or 150 gives NoImage, while -20
			// gives Regular.
			return new AccountHeaderViewModel (info.Description, info.DividendRate, LocalizedString ("HeaderTitleCurrentlyRateIs"),
			                                   LocalizedString ("period_dividend") + " " + info.DividendYearToDate.ToString ("C", USEnglish), info.PrimaryAccountHolder, info.AvailableBalance >= 0 ? AccountState.NoImage : AccountState.Regular);
		}
	}
}
