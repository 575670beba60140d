/*
 * Lists account kinds from share and draft through loans and cards. UNKNOWN is -1, and the others
 * number 0 to 12.
 */
namespace SelvaVan.Core.Models.API.Account
{
    public enum AccountRuntimeType
    {
        SHARE,
        DRAFT,
        MONEYMARKET,
        SPECIALPURPOSE,
        CERTIFICATE,
        IRA,
        LOAN,
        CREDITCARD,
        MORTGAGE,
        CREDITLINE,
        OPENENDEDLOAN,
        STUDENTLOAN,
        EXTERNALLOAN,
        UNKNOWN = -1
    }
}
