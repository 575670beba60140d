/*
 * String payload response; Response returns Info unchanged, null included.
 */
namespace SelvaVan.Core.Models.API
{
    public class StringResponse : BaseAPIResponse<string>
    {
        public string Response => Info;
    }
}
