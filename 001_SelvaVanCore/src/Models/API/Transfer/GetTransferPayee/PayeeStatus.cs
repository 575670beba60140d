/*
 * Payee states with fixed numbers from -1 to 5; default(PayeeStatus) is ACTIVE (0), not UNKNOWN,
 * so unset fields look active.
 */
using Newtonsoft.Json;
namespace SelvaVan.Core.Models.API.Transfer.GetTransferPayee
{
    public enum PayeeStatus
    {
        UNKNOWN = -1,
        ACTIVE = 0,
        NOTACTIVE = 1,
        INPROCESS = 2,
        LOCKED = 3,
        PROCESSED = 4,
        INVALIDROUTING = 5
    }
}
