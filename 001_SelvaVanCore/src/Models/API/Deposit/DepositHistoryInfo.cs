/*
 * One deposit history entry, with account, created and release dates, a decimal amount and a
 * string status.
 */
using System;

namespace SelvaVan.Core.Models.API.Deposit
{
	public class DepositHistoryInfo
	{
        /// <remarks>visionline item ID</remarks>
		public string DepositId;
		public string AccountNumber;
		public string AccountDescription;
		public DateTime CreatedDate;
		public DateTime ReleaseDate;
		public decimal Amount;
		public string DepositStatus;
	}
}
