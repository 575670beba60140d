/*
 * Pending payment list contract: FetchPendingPayments takes forceReload and a token, and the
 * delete and update notices plus InvalidateCache keep the held list in step with changes.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.BillPay.PendingPayments;
using SelvaVan.Core.Services.API.BillPay;
using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    public interface IPendingPaymentsRepository
    {
        void NotifyPendingPaymentDeleted(string paymentID);

        Task NotifyPendingPaymentUpdated();

        Task<Response> FetchPendingPayments(bool forceReload, CancellationToken token);

        void InvalidateCache();
    }
}
