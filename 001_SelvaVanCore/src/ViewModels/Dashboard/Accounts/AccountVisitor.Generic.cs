/*
 * Declares a visitor with one overload for each of six account-info types, each returning a
 * caller-chosen type, plus a four-state enum.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    using Models.API.Account;

    public interface AccountVisitor<T>
    {
        T Visit(ShareInfo info);
        T Visit(LoanInfo info);
        T Visit(CreditCardInfo info);
        T Visit(MortgageInfo info);
        T Visit(LoadingAccountInfo info);
        T Visit(InvestmentInfo info);
    }

    /// <summary>
    /// PreLoad is listed first, so it is this enum's default value.
    /// </summary>
    public enum TransactionState
    {
        PreLoad,
        Loading,
        Loaded,
        Error
    }
}
