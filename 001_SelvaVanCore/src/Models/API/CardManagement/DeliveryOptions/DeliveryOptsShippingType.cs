/*
 * Shipping options numbered 1 to 3, with NOTSET as the default 0.
 */
namespace SelvaVan.Core.Models.API.CardManagement.DeliveryOptions
{
    public enum DeliveryOptsShippingType
    {
        NOTSET = 0,
        STANDARD = 1,
        EXPRESS = 2,
        NONEWCARD = 3
    }
}
