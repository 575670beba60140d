/*
 * Inquiry request about a transaction on an account, with a comment; InquiryType is sent as its
 * enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Inquiry
{
    public class Request : BaseAPIRequest
    {
		public string TransactionId;
        public string AccountId;
        public string Comment;
        [JsonConverter(typeof(StringEnumConverter))]
        public InquiryType InquiryType;
    }
}
