/*
 * Adds a typed Info payload field to the shared response fields.
 */
namespace SelvaVan.Core.Models.API
{
    public abstract class BaseAPIResponse<TDataInfo> : BaseAPIResponse
    {
        public TDataInfo Info;
    }
}
