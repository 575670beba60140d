/*
 * Request to delete one pending transfer by its id, flagged as ACH or not.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.DeletePendingTransfer;

namespace SelvaVan.Core.Models.API.Transfer.DeletePendingTransfer
{
    public class Request : BaseAPIRequest
    {
        public string TransferId;
        public bool IsACH;
    }
}
