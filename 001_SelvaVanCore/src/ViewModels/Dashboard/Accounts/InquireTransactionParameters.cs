/*
 * Bundles a transaction identifier with its account information into one object whose public
 * fields the constructor fills.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    using SelvaVan.Core.Models.API.Account;

    public class InquireTransactionParameters
    {
        public string TransactionID;
        public BaseAccountInfo Info;
        /// <summary>
        /// Stores both arguments as given, with no null checks.
        /// </summary>
        public InquireTransactionParameters(string transactionID, BaseAccountInfo info)
        {
            TransactionID = transactionID;
            Info = info;
        }
    }
}
