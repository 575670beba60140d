/*
 * Caches the transfer history request as a task in the inherited _task field. A new service call
 * starts only when the base class's ShouldReload agrees; otherwise the task from the earlier call
 * is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Services.API.Transfer;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Services.Core
{
    public class TransferHistoryRepository : BaseRepository<Response>, ITransferHistoryRepository
    {
        #region .cto
        public TransferHistoryRepository(ITransferService transferService, IMvxMessenger messenger, IInvalidateCacheService _cacheService) : base(_cacheService)
        {
            _transferService = transferService;
            _messenger = messenger;
        }
        #endregion

        #region Public methods
        public Task<Response> FetchTransferHistory(bool forceReload, CancellationToken token)
        {
            var reload = ShouldReload(forceReload);

            if (reload)
            {
                // Only the token of the call that starts the request reaches the service; later
                // callers sharing the cached task cannot cancel it with their own tokens.
                _task = _transferService.GetTransferHistory(token);
            }

            return _task;
        }
        #endregion

        #region Variables
        private readonly ITransferService _transferService;
        private readonly IMvxMessenger _messenger;
        #endregion
    }
}
