/*
 * Message kinds numbered 0 to 5 in declared order, with UNKNOWN fixed at -1.
 */
namespace SelvaVan.Core.Models.API
{
    public enum MessageType
    {
        Name,
        Information,
        Warning,
        Error,
        AccountTypeRestriction,
        Success,
        UNKNOWN = -1
    }
}
