/*
 * Deposit destination accounts result that reuses ShareInfo from the Account models;
 * DepositAccounts returns the Info list.
 */
using System.Collections.Generic;
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.Models.API.Deposit.ListDestinationAccounts
{
	public class Response : BaseAPIResponse<IList<ShareInfo>>
	{
		public IList<ShareInfo> DepositAccounts { get { return Info; } }
	}
}
