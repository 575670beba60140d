/*
 * Transfer account kinds. The first five have fixed values 0 to 4, and PorbRegularInternal onward
 * count up from 5, ending with CREDIT_CARD at 19.
 */
namespace SelvaVan.Core.Models.API.Transfer
{
    public enum TransferAccountType
    {
        NOTSET = 0,
        Internal = 1,
        External = 2,
        OtherMember = 3,
        Joint = 4,
        PorbRegularInternal,
        PorbCard,
        PorbExternal,
        Membership,
        Credit,
        Loan,
        Share,
        DepositAccount,
        LoanAccount,
        CardAccount,
        ExternalAccount,
        DepositOrSavings,
        G,
        E,
        CREDIT_CARD
    }
}
