/*
 * Caches the aggregate bill-pay payment history as one shared task, so repeated callers get the
 * same pending or finished request. FetchBillPayAggregateHistory passes the stored task to the
 * base class's ShouldReload to decide whether to start a new service call. InvalidateCache clears
 * the stored task.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Services.API.BillPay;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Services.Core
{
    using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2;

    public class BillPayHistoryV2Repository : BaseRepository<Response>, IBillPayHistoryV2Repository
    {
        #region .cto
        public BillPayHistoryV2Repository(IBillPayService billPayService, IMvxMessenger messenger, IInvalidateCacheService _cacheService) : base(_cacheService)
        {
            _billPayService = billPayService;
            _messenger = messenger;
        }
        #endregion

        #region Public methods
        public Task<Response> FetchBillPayAggregateHistory(bool forceReload, CancellationToken token)
        {
            if (this.ShouldReload(forceReload, _task))
            {
                _task = _billPayService.GetAggregatePaymentHistoryV2(token);
            }

            // Returns the stored task even when no new request was made, so callers may await an
            // already completed result.
            return _task;
        }

        public override void InvalidateCache()
        {
            _task = null;
        }
        #endregion

        #region Variables
        private readonly IBillPayService _billPayService;
        private readonly IMvxMessenger _messenger;
        private Task<Response> _task;
        #endregion
    }
}
