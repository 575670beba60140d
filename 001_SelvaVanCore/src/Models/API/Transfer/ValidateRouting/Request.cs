/*
 * Request that validates one routing number, sent as a string.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.ValidateRouting;

namespace SelvaVan.Core.Models.API.Transfer.ValidateRouting
{
    public sealed class Request : BaseAPIRequest
    {
        public string RoutingNumber;
    }
}
