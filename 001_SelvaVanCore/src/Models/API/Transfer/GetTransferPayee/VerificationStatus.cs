/*
 * Payee verification states numbered -1 to 3; default(VerificationStatus) is GRANDFATHERED (0)
 * rather than UNKNOWN.
 */
using Newtonsoft.Json;
namespace SelvaVan.Core.Models.API.Transfer.GetTransferPayee
{
    public enum VerificationStatus
    {
        UNKNOWN = -1,
        GRANDFATHERED = 0,
        INPROCESS = 1,
        TRUSTED = 2,
        VERIFIED = 3
    }
}
