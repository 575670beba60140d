/*
 * Request base type with no fields; Empty returns one shared instance created once.
 */
namespace SelvaVan.Core.Models.API
{
    public class BaseAPIRequest
    {
        static BaseAPIRequest EmptyField = new BaseAPIRequest();
        public static BaseAPIRequest Empty => EmptyField;

        public BaseAPIRequest()
        {
        }
    }
}
