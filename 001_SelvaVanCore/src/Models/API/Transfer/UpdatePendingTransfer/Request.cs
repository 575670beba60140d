/*
 * Request that sets a new amount on one pending transfer, flagged as ACH or not.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.UpdatePendingTransfer;

namespace SelvaVan.Core.Models.API.Transfer.UpdatePendingTransfer
{
    public class Request : BaseAPIRequest
    {
        public string TransferId;
        public bool isAchTransfer;
        public decimal Amount;
    }
}
