/*
 * Transaction-list call: the request names one account, and the response splits the result into
 * pending and posted lists, both read through Info.
 */
using System.Collections.Generic;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Transactions;
using Newtonsoft.Json;

namespace SelvaVan.Core.Models.API.Transactions
{
    public sealed class Request : BaseAPIRequest
    {
        /// <summary>
        /// Fixes the JSON key as AccountId, whatever the field is named.
        /// </summary>
        [JsonProperty(PropertyName = "AccountId")]
        public string AccountId;
    }

    public sealed class Response : BaseAPIResponse<TransactionsResponse>
    {
        public IList<TransactionInfo> PendingTransactions => Info.PendingTransactions;

        public IList<TransactionInfo> Transactions => Info.Transactions;
    }

    public sealed class TransactionsResponse
    {
        public IList<TransactionInfo> PendingTransactions;
        public IList<TransactionInfo> Transactions;
    }
}
