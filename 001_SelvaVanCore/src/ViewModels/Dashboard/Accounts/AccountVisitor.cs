/*
 * Declares a visitor with one Visit overload per account info type. The overload is chosen at
 * compile time from the argument's static type.
 */
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public interface AccountVisitor
	{
		void Visit(ShareInfo info);
		void Visit(LoanInfo info);
		void Visit(CreditCardInfo info);
        void Visit(MortgageInfo info);
		void Visit(LoadingAccountInfo info);
        void Visit(InvestmentInfo info);
    }
}
