/*
 * Pending-transfer list and its entries. Each entry maps its source and destination descriptions
 * onto the from/to account interfaces and works out from its Frequency text whether it repeats.
 */
using System;
using System.Collections.Generic;
using SelvaVan.Core.ViewModels.Table;
using Newtonsoft.Json;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;

namespace SelvaVan.Core.Models.API.Transfer.GetPendingTransfers
{
	public class Response : BaseAPIResponse<IList<PendingTransferInfo>>
    {
        /// <summary>
        /// List of Pending Tranfers
        /// </summary>
        /// <value>The pending transfers.</value>
		public IList<PendingTransferInfo> PendingTransfers => Info;
    }

    public class PendingTransferInfo : IFromAccount, IToAccount
    {
        /// <summary>
        /// Frequency values that mark a one-off transfer, matched by exact, case-sensitive text.
        /// </summary>
        public const string FrequencyOneTime = "One Time";
        public const string FrequencyFuture = "Future";

        public string TransferID;
        public string MemberId;
        public string SourceDescription;
        public string DestinationDescription;
        public decimal Amount;
        public DateTime ScheduledDate;
        public string Frequency;
        public TransferSourceDestination TransferSourceDestination;
        public bool isAch;


        [JsonIgnore]
        public string FromDescription => SourceDescription;

        [JsonIgnore]
        public string ToDescription => DestinationDescription;

        /// <summary>
        /// Any other Frequency counts as recurring, null or empty included: "Monthly" gives true,
        /// "Future" gives false.
        /// </summary>
        public bool IsRecurringTransfer => (Frequency != FrequencyOneTime) && (Frequency != FrequencyFuture);
    }
}
