/*
 * Turns each kind of account info into a request body that names the account's Id and type, with
 * one Visit overload per kind. One shared instance is exposed, which works because the visitor
 * holds no state. Loading and investment infos return null, so they produce no request body.
 */
using System.Collections.Generic;
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class AccountDetailPostBodyVisitor : AccountVisitor<Models.API.Account.Request>
	{
		/// <summary>
		/// Created once when the type is initialized and shared by every caller, since the visitor
		/// has no fields that change.
		/// </summary>
		static readonly AccountDetailPostBodyVisitor instance = new AccountDetailPostBodyVisitor();

		public static AccountDetailPostBodyVisitor Instance
		{
			get { return instance; }
		}
		public Models.API.Account.Request Visit (Models.API.Account.LoadingAccountInfo info)
		{
			return null;
		}

		public Models.API.Account.Request Visit (Models.API.Account.InvestmentInfo info)
		{
			return null;
		}

		/// <summary>
		/// Mortgages go out as FICS when IsFICS is true, otherwise as Mortgage.
		/// </summary>
		public Models.API.Account.Request Visit (Models.API.Account.MortgageInfo info)
		{
			return new Models.API.Account.Request () {
				AccountsInfo = new List<AccountsRequest>(){ new AccountsRequest (info.Id, info.IsFICS ? AccountType.FICS : AccountType.Mortgage) }
			};
		}

		public Models.API.Account.Request Visit (Models.API.Account.CreditCardInfo info)
		{
			// Each body wraps a one-element list, so a CreditCardInfo yields exactly one
			// AccountsRequest pairing its Id with CreditCard.
			return new Models.API.Account.Request () {
				AccountsInfo = new List<AccountsRequest>(){ new AccountsRequest (info.Id, AccountType.CreditCard) }
			};
		}

		public Models.API.Account.Request Visit (Models.API.Account.LoanInfo info)
		{
			return new Models.API.Account.Request () {
					AccountsInfo = new List<AccountsRequest>(){ new AccountsRequest (info.Id, AccountType.Loan) }
			};
		}

		public Models.API.Account.Request Visit (Models.API.Account.ShareInfo info)
		{
			return new Models.API.Account.Request () {
				AccountsInfo = new List<AccountsRequest>(){ new AccountsRequest (info.Id, AccountType.Share) }
			};
		}
	}
}
