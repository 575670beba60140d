/*
 * Four phone kinds numbered 0 to 3 in declared order.
 */
namespace SelvaVan.Core.Models.API.Settings
{
    public enum PhoneType
    {
        Home,
        Work,
        Mobile,
        AltMobile
    }
}
