/*
 * Caches bill-pay API tasks so that callers share one pending-payments request and one
 * payment-history request. A new request starts only when forced, when the base class's
 * ShouldReload decides so, or after InvalidateCache clears both tasks. The invalidation service is
 * handed to the base class. NotifyPendingPaymentUpdated forces a fresh pending-payments fetch
 * through Load and, on success, publishes the list to messenger subscribers in a
 * NotifyPendingPaymentsUpdatedMessage.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.PendingPayments;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Utilities;
using MvvmCross.Plugins.Messenger;
using PaymentHistoryResponse = SelvaVan.Core.Models.API.BillPay.PaymentHistory.Response;

namespace SelvaVan.Core.Services
{
    public class PendingPaymentsRepository : BaseRepository, IPendingPaymentsRepository
    {
        /// <summary>
        /// Holds the Task itself, not its result, so concurrent callers await the same request
        /// instead of each starting one.
        /// </summary>
        private Task<Response> fetchPendingPaymentsTask;
        private Task<PaymentHistoryResponse> fetchPaymentHistoryTask;
        /// <summary>
        /// Payee the cached history task belongs to, compared by string value, so alternating
        /// payees A, B, A reloads on every call.
        /// </summary>
        private string fetchPaymentHistoryPayeeId;

        private readonly IBillPayService billPayService;
        private readonly IMvxMessenger messenger;

        public PendingPaymentsRepository(IBillPayService service, IMvxMessenger messenger, IInvalidateCacheService invalidateService)
            : base(invalidateService)
        {
            this.billPayService = service;
            this.messenger = messenger;
        }

        public Task<Response> FetchPendingPayments(bool forceReload, CancellationToken token)
        {
            if(ShouldReload(forceReload, fetchPendingPaymentsTask))
                fetchPendingPaymentsTask = this.billPayService.PendingPayments(token);
            return fetchPendingPaymentsTask;
        }

        public Task<PaymentHistoryResponse> FetchPaymentHistory(string payeeId, bool forceReload, CancellationToken token)
        {
            // Only one history task is cached; a request for another payeeId starts a new load.
            if(ShouldReload(forceReload, fetchPaymentHistoryTask) || payeeId != fetchPaymentHistoryPayeeId)
            {
                fetchPaymentHistoryTask = this.billPayService.GetPaymentHistory(payeeId, BaseAPIRequest.Empty, token);
                fetchPaymentHistoryPayeeId = payeeId;
            }
            return fetchPaymentHistoryTask;
        }

        public override void InvalidateCache()
        {
            fetchPendingPaymentsTask = null;
            fetchPaymentHistoryTask = null;
        }

        public void NotifyPendingPaymentDeleted(string paymentID)
        {
        }

        public async Task NotifyPendingPaymentUpdated()
        {
            // Passing true as forceReload replaces the cached task, so the data is fresh after an
            // update, and DisabledUserAlert is requested so that no user alert is shown for this
            // background refresh.
            var result = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert)
                .Call<bool, Response>(FetchPendingPayments, true);

            // Nothing is published when the load fails.
            if(result.IsSuccess)
                messenger.Publish(new NotifyPendingPaymentsUpdatedMessage(this, result.Value.PendingPayments));
        }
    }

    /// <summary>
    /// Messenger payload that carries the refreshed pending payments, with Payments exposing the
    /// base MessageObject.
    /// </summary>
    public class NotifyPendingPaymentsUpdatedMessage : AldevoMessage<System.Collections.Generic.IList<PendingPaymentInfo>>
    {
        public System.Collections.Generic.IList<PendingPaymentInfo> Payments
        {
            get { return this.MessageObject; }
        }

        public NotifyPendingPaymentsUpdatedMessage(object sender, System.Collections.Generic.IList<PendingPaymentInfo> pendingPayments)
            : base(sender, pendingPayments)
        {
        }
    }
}
