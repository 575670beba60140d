/*
 * Deposit detail result; Details returns the Info list of DepositHistoryDetail entries.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.Deposit.Detail
{
	public class Response : BaseAPIResponse<IList<DepositHistoryDetail>>
	{
		public IList<DepositHistoryDetail> Details { get { return Info; } }
	}
}
