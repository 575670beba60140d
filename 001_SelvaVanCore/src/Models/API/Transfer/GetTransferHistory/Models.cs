/*
 * Transfer-history response: a list of past transfers, each with accounts, amount, fee, status,
 * frequency and processing date.
 */
using System.Collections.Generic;
using System;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.Transfer.GetTransferHistory
{
	public class Response : BaseAPIResponse<IList<TransferHistoryInfo>>
    {
        /// <summary>
        /// The returned list of previous transfers
        /// </summary>
        /// <value>The transfers.</value>
		public  IList<TransferHistoryInfo> Transfers => Info;
    }

	/// <summary>
	/// The accounts here are plain text, not TransferAccountInfo records.
	/// </summary>
	public class TransferHistoryInfo
	{
	    public string FromAccount;
	    public string ToAccount;
	    public decimal Amount;
	    /// <summary>
	    /// Direction and TransferType are written to JSON as enum names, not numbers.
	    /// </summary>
	    [JsonConverter(typeof (StringEnumConverter))]
	    public Direction Direction;
	    public decimal Fee;
	    public string Frequency;
	    public string HistoryStatus;
	    public string Id;
	    public bool IsOnDemand;
	    public DateTime ProcessDate;

	    [JsonConverter(typeof (StringEnumConverter))]
	    public TransferType TransferType;
	}
}
