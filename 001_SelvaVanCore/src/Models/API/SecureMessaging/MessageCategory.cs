/*
 * Three categories numbered 0 to 2 in declared order, MAIL first.
 */
namespace SelvaVan.Core.Models.API.SecureMessaging
{
    public enum MessageCategory
    {
        //User
        MAIL,

        //Institution
        NOTICE,

        //Institution
        SYSTEM
    }
}
