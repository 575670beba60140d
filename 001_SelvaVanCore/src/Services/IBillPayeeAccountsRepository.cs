/*
 * Bill payee list contract: FetchAccounts takes forceReload and a token; deletion and update
 * notices and InvalidateCache keep the held payees in step.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services.API.BillPay;
using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    public interface IBillPayeeAccountsRepository
    {
        void NotifyAccountDeleted(string payeeId);

        Task NotifyAccountsUpdated();

        Task<Response> FetchAccounts(bool forceReload, CancellationToken token);

        void InvalidateCache();
    }
}
