/*
 * Four e-mail address kinds numbered 0 to 3, Primary first.
 */
namespace SelvaVan.Core.Models.API.Settings
{
    public enum EmailAddressType
    {
        Primary,
        Alternate,
        TempPrimary,
        TempAlternate
    }
}
