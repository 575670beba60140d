/*
 * Holds a transfer identifier and an account identifier in read-only fields that only the
 * constructor sets.
 */
using Newtonsoft.Json;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
	public class InquireTransferParameters
	{
		public readonly string TransferId;
		public readonly string AccountId;

		public InquireTransferParameters(string transferId, string accountId)
		{
			TransferId = transferId;
			AccountId = accountId;
		}
	}
}
