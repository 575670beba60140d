/*
 * Holds one account-info value of a BaseAccountInfo-derived type, which is set in the constructor
 * and can be replaced through AccountInfo.
 */
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class AccountDetailParameters<TAccount> where TAccount:BaseAccountInfo
	{
		TAccount accountInfo;
		public AccountDetailParameters (TAccount accountInfo)
		{
			AccountInfo = accountInfo;
		}

		public TAccount AccountInfo {
			get {
				return this.accountInfo;
			}
			set {
				accountInfo = value;
			}
		}
	}
}
