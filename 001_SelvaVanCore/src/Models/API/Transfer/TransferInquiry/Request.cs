/*
 * Transfer-inquiry request: the transaction-inquiry fields plus an InquiryType given as text.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.TransferInquiry;

namespace SelvaVan.Core.Models.API.Transfer.TransferInquiry
{
    public class Request : BaseAPIRequest
    {
        public string TransactionId;
        public string AccountId;
        public string Comment;
        public string InquiryType;
    }
}
