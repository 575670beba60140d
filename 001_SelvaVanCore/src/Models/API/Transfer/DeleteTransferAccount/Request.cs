/*
 * Request to delete one transfer account by its id, with its type passed as a string.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.DeleteTransferAccount;

namespace SelvaVan.Core.Models.API.Transfer.DeleteTransferAccount
{
    public sealed class Request : BaseAPIRequest
    {
        public string TransferAccountId;
        public string TransferAccountType;
    }
}
