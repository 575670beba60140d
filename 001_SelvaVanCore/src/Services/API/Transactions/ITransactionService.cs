using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Refit;

using Entities = SelvaVan.Core.Models.API.Transactions;

namespace SelvaVan.Core.Services.API.Transactions
{
    /// <summary>
    /// Transaction service.
    /// </summary>
    /// <remarks>
    /// Refit interface for account transactions.
    /// </remarks>
    public interface ITransactionService
    {
        /// <summary>
        /// Gets the transactions.
        /// </summary>
        /// <returns>The transactions.</returns>
        /// <param name="accountID">Account ID.</param>
        /// <param name="token">Token.</param>
        /// <remarks>
        /// Refit matches {accountID} to the parameter name, so renaming the parameter without
        /// updating the route breaks the request.
        /// </remarks>
        [Headers("Content-Type: application/json")]
        [Get("/Account/Transactionsv2?accountId={accountID}")]
        Task<Entities.Response> GetTransactions(string accountID, CancellationToken token);
    }
}
