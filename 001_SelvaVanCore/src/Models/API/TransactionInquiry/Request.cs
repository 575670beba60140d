/*
 * Request for an inquiry about one transaction in a given account, with a free-text comment.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.TransactionInquiry;

namespace SelvaVan.Core.Models.API.TransactionInquiry
{
    public class Request : BaseAPIRequest
    {
        public string TransactionId;

        public string AccountId;

        public string Comment;
    }
}
