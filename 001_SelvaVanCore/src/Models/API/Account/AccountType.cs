/*
 * Account categories numbered explicitly 1 to 6, with NOTSET as 0.
 */
namespace SelvaVan.Core.Models.API.Account
{
    public enum AccountType
    {
        NOTSET = 0,
        Share = 1,
        CreditCard = 2,
        Loan = 3,
        Mortgage = 4,
        FICS = 5,
        DebitCard = 6
    }
}
