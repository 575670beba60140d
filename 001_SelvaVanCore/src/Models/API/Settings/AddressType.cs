/*
 * Domestic is 0, the default, and Foreign is 1.
 */
namespace SelvaVan.Core.Models.API.Settings
{
    public enum AddressType
    {
        Domestic,
        Foreign
    }
}
