/*
 * Direction of a transfer relative to an external institution; UNKNOWN is -1, so
 * default(Direction) is FROMEXTERNALINSTITUTION.
 */
using Newtonsoft.Json;
namespace SelvaVan.Core.Models.API.Transfer.GetTransferHistory
{
    public enum Direction
    {
        UNKNOWN = -1,
        FROMEXTERNALINSTITUTION = 0,
        TOEXTERNALINSTITUTION = 1
    
    }
}
