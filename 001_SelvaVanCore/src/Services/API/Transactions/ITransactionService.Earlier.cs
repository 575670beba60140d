/*
 * Declares a single Refit GET that fetches transactions for one account. Refit substitutes
 * accountID into the accountId query parameter, and the reply is decoded as the Transactions
 * Response model.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;

namespace SelvaVan.Core.Services.API.Transactions
{
    using Response = SelvaVan.Core.Models.API.Transactions.Response;

    public interface ITransactionService
    {
        [Headers("Content-Type: application/json")]
        [Get("/Account/Transactionsv2?accountId={accountID}")]
        Task<Response> GetTransactions(string accountID, CancellationToken token);
    }
}
