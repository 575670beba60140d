/*
 * New-card request outcomes. APPROVED is 0 and therefore the default value.
 */
namespace SelvaVan.Core.Models.API.CardManagement.NewCardSubmit
{
    public enum NewCardStatusOption
    {
        APPROVED,
        PENDING,
        DENIED
    }
}
