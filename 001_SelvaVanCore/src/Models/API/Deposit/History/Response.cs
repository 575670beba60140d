/*
 * Deposit history result; DepositHistory returns the Info list of DepositHistoryInfo entries.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.Deposit.History
{
	public class Response : BaseAPIResponse<IList<DepositHistoryInfo>>
	{
		public IList<DepositHistoryInfo> DepositHistory { get { return Info; } }
	}
}
