/*
 * Who started a message. INSTITUTION is 0 and therefore the default value.
 */
namespace SelvaVan.Core.Models.API.SecureMessaging
{
    public enum MessageInitiation
    {
        INSTITUTION,
        CUSTOMER
    }
}
