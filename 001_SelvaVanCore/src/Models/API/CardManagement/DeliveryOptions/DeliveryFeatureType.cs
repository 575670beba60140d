/*
 * Names three card flows: new card, lost or stolen, and replacement.
 */
namespace SelvaVan.Core.Models.API.CardManagement.DeliveryOptions
{
    public enum DeliveryFeatureType
    {
        NewCard,
        LostStolen,
        Replacement
    }
}
