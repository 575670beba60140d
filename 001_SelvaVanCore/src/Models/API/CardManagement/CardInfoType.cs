/*
 * Card kinds. NOTSET through ATM are fixed at 0 to 3, and later members count up from there, so
 * VisaDebitCard is 4.
 */
namespace SelvaVan.Core.Models.API.CardManagement
{
    public enum CardInfoType
    {
        NOTSET = 0,
        Debit = 1,
        Credit = 2,
        ATM = 3,
        VisaDebitCard,
        MasterCardDebitCard,
        VisaCreditCard,
        Unknown,
        CreditCard,
        IandE,
        Visa,
        MOBILE,
        FIRST_INTANCE,
        PHYSICAL,
        NonDefaultCard,
        AuthorizedSignerCard,
        AuthorizedUserCard
    }
}
