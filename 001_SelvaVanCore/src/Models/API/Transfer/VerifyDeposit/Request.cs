/*
 * Request that verifies a payee, found by PayeeId, with the amount in AmountToVerify.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.VerifyDeposit;

namespace SelvaVan.Core.Models.API.Transfer.VerifyDeposit
{
    public sealed class Request : BaseAPIRequest
    {
        public string PayeeId;
        public decimal AmountToVerify;
    }
}
