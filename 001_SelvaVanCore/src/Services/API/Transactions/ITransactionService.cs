using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Entities = SelvaVan.Core.Models.API.Transactions;

namespace SelvaVan.Core.Services.API.Transactions
{
    /// <summary>
    /// Transaction service.
    /// </summary>
    public interface ITransactionService
    {
        /// <summary>
        /// Gets the transactions.
        /// </summary>
        /// <returns>The transactions.</returns>
        /// <param name="accountID">Account ID.</param>
        /// <param name="token">Token.</param>
        Task<Entities.Response> GetTransactions(string accountID, CancellationToken token);
    }
}
