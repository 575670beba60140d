/*
 * Builds the account list row for each account type, pairing a display name with the detail from
 * AccountVisitors.GetPrimaryDetail. Loading and investment accounts return null and produce no
 * row, so callers have to handle a null result.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;

using static SelvaVan.Core.Constants.AccountStrings;
using static SelvaVan.Core.Constants.Culture;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class AccountListRowAccountVisitor : AccountVisitor<AccountViewModel>
	{
		public static AccountListRowAccountVisitor Instance => instance;

		static readonly AccountListRowAccountVisitor instance = new AccountListRowAccountVisitor();

		public AccountViewModel Visit (LoadingAccountInfo info) => null;

		public AccountViewModel Visit (InvestmentInfo info) => null;

		public AccountViewModel Visit (MortgageInfo info) =>
			new AccountViewModel (info, info.Description + " (" + info.PrefixedAccountID + ")", AccountVisitors.GetPrimaryDetail (info));

		public AccountViewModel Visit (CreditCardInfo info) =>
			new AccountViewModel (info, info.Description + " - " + info.PrefixedAccountID, AccountVisitors.GetPrimaryDetail (info));

		/// <summary>
		/// The ?? operator binds more loosely than +, so a non-null FriendlyName is used as it
		/// stands. Otherwise, Description "Auto" and ID "L01" give "Auto (L01)".
		/// </summary>
		public AccountViewModel Visit (LoanInfo info) => new AccountViewModel (info, info.FriendlyName ?? info.Description + " (" + info.PrefixedAccountID + ")", AccountVisitors.GetPrimaryDetail (info));

		/// <summary>
		/// Follows the same pattern with AccountNickName and a dash separator, and only share rows
		/// also pass the primary account holder.
		/// </summary>
		public AccountViewModel Visit (ShareInfo info) => new AccountViewModel (info, info.AccountNickName ?? info.Description + " - " + info.PrefixedAccountID, AccountVisitors.GetPrimaryDetail (info), info.PrimaryAccountHolder);
	}
}
