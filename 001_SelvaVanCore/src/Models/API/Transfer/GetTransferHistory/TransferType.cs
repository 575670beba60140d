/*
 * Marks a transfer as one-time or recurring; a zeroed value reads as ONETIME, not UNKNOWN (-1).
 */
using Newtonsoft.Json;
namespace SelvaVan.Core.Models.API.Transfer.GetTransferHistory
{
    public enum TransferType
    {
        UNKNOWN = -1,
        ONETIME = 0,
        RECURRING = 1
    
    }
}
