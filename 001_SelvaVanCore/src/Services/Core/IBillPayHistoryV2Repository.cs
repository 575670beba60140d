/*
 * Declares a cache-backed accessor for aggregated bill pay history. Fetching takes a forceReload
 * flag, and InvalidateCache is a separate call.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2;
using SelvaVan.Core.Services.API.BillPay;

namespace SelvaVan.Core.Services.Core
{
    public interface IBillPayHistoryV2Repository
    {
        Task<Response> FetchBillPayAggregateHistory(bool forceReload, CancellationToken token);
        void InvalidateCache();
    }
}
