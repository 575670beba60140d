/*
 * Primary is 0, the default, and Alternate is 1.
 */
namespace SelvaVan.Core.Models.API.Settings
{
    public enum MailingAddressType
    {
        Primary,
        Alternate
    }
}
