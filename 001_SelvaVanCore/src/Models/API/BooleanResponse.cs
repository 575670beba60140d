/*
 * Wraps a nullable boolean payload; Response reads a missing value as false.
 */
namespace SelvaVan.Core.Models.API
{
    public class BooleanResponse : BaseAPIResponse<bool?>
    {
        public bool Response => Info != null ? Info.Value : false;
    }
}
