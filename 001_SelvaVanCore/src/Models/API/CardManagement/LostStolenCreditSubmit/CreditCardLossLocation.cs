/*
 * Loss locations numbered 1 to 8, so a default of 0 matches no member.
 */
namespace SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit
{
    public enum CreditCardLossLocation
    {
        HOME = 1,
        AUTO = 2,
        OFFICE = 3,
        STORE = 4,
        RURAL = 5,
        BAR = 6,
        HOTEL_MOTEL = 7,
        UNKNOWN = 8 //Same as Dining
    }
}
