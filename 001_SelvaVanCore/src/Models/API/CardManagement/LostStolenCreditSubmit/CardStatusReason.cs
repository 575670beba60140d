/*
 * Lost or stolen reason, numbered from 1, so a default of 0 matches neither member.
 */
namespace SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit
{
    public enum CardStatusReason
    {
        LOST = 1,
        STOLEN = 2
    }
}
