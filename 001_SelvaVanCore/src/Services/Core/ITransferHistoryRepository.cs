/*
 * Declares a cache-backed accessor for transfer history that mirrors the bill pay repository.
 * FetchTransferHistory takes a forceReload flag and returns the same response type the Refit
 * transfer service decodes. InvalidateCache is offered as a separate call.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Configuration.Configuration;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Services.API.Transfer;
using GetTransferHistoryResponse = SelvaVan.Core.Models.API.Transfer.GetTransferHistory.Response;

namespace SelvaVan.Core.Services.Core
{
    public interface ITransferHistoryRepository
    {
        Task<GetTransferHistoryResponse> FetchTransferHistory(bool forceReload, CancellationToken token);
        void InvalidateCache();
    }
}
