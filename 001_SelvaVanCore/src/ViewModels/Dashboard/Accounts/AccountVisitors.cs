/*
 * Gives named entry points that pass an account record to one shared visitor instance per result
 * type, so the record's Accept call picks how to build that result. The results are a list row, a
 * detail item collection, two kinds of header, primary detail text and a request body.
 */
using SelvaVan.Core.Models.API.Account;
using MvvmCross.Core.ViewModels;
using Request = SelvaVan.Core.Models.API.Account.Request;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public static class AccountVisitors
    {
        /// <summary>
        /// Unlike most helpers here, this one and GetPrimaryDetail are plain static methods rather
        /// than extension methods.
        /// </summary>
        public static AccountViewModel GetAccountListRow(BaseAccountInfo info)
        {
            return info.Accept(AccountListRowAccountVisitor.Instance);
        }

        public static MvxObservableCollection<AccountInfoViewModel> GetAccountInfo(this BaseAccountInfo info)
        {
            return info.Accept(AccountInfoAccountVisitor.Instance);
        }

        public static AccountHeaderViewModel GetTransactionHeader(this BaseAccountInfo info)
        {
            return info.Accept(TransactionsHeaderAccountVisitor.Instance);
        }

        public static AccountHeaderViewModel GetAccountInfoHeader(this BaseAccountInfo info)
        {
            return info.Accept(AccountInfoHeaderAccountVisitor.Instance);
        }

        public static string GetPrimaryDetail(BaseAccountInfo info)
        {
            return info.Accept(PrimaryDetailAccountVisitor.Instance);
        }

        public static Request GetAccountDetailPostBody(this BaseAccountInfo info)
        {
            return info.Accept(AccountDetailPostBodyVisitor.Instance);
        }

    }
}
