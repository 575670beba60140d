/*
 * Caches the transfer payee list as a shared task and keeps subscribers in step with it.
 * FetchAccounts reuses the cached task unless the base class says a reload is needed. The Notify
 * methods either refetch the list or edit the cached result in place, then publish the account
 * list through the messenger. InvalidateCache drops the cached task and purges queued update
 * messages, so the next fetch goes back to the transfer service.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SelvaVan.Core.Services.API.Transfer;

namespace SelvaVan.Core.Services
{
    public class TransferAccountsRepository : BaseRepository<Models.API.Transfer.GetTransferPayee.Response>, ITransferAccountsRepository
    {
        private readonly ITransferService _transferService;
        private readonly IMvxMessenger _messenger;

        public TransferAccountsRepository(ITransferService transferService, IMvxMessenger messenger, IInvalidateCacheService _cacheService)
            : base (_cacheService)
        {
            _transferService = transferService;
            _messenger = messenger;
        }

        public Task<Models.API.Transfer.GetTransferPayee.Response> FetchAccounts(bool forceReload, CancellationToken token)
        {
            // When ShouldReload says no, the earlier task is returned, even if it is still
            // running, so callers share one request.
            if (ShouldReload(forceReload))
            {
                _task = _transferService.GetTransferPayees(token);
            }

            return _task;
        }

        public async Task NotifyAccountsUpdated()
        {
            // Forces a reload by passing true as forceReload. Only a successful response is
            // published, and a failure publishes nothing.
            var response = await Load.Get().Call<bool, Response>(FetchAccounts, true);
            if (response.IsSuccess)
            {
                _messenger.Publish<TransferAccountsUpdatedMesssage>(new TransferAccountsUpdatedMesssage(this, response.Value.Accounts));
            }
        }

        public void NotifyAccountDeleted(string payeeId)
        {
            // Edits apply only to a completed cached result. With no task, or with one that is
            // still running or faulted, nothing changes and nothing is published.
            if (_task == null || _task.Status != TaskStatus.RanToCompletion) return;

            var accounts = _task.Result.Accounts;
            if (accounts == null) return;

            var account = accounts.FirstOrDefault(az => az.PayeeId == payeeId);
            // If no payee matches, account is null and Remove finds nothing to take out, but the
            // unchanged list is still published.
            accounts.Remove(account);

            _messenger.Publish<TransferAccountsUpdatedMesssage>(new TransferAccountsUpdatedMesssage(this, accounts));
        }

        public void NotifyNicknameChanged(string payeeId, string nickname)
        {
            if (_task == null || _task.Status != TaskStatus.RanToCompletion) return;

            var accounts = _task.Result.Accounts;
            if (accounts == null) return;

            // The nickname is changed on the cached object itself, so later fetches that reuse the
            // task see it too.
            var account = accounts.FirstOrDefault(ba => ba.PayeeId == payeeId);
            if (account != null)
                account.AccountNickName = nickname;

            _messenger.Publish<TransferAccountsUpdatedMesssage>(new TransferAccountsUpdatedMesssage(this, accounts));
        }

        public override void InvalidateCache()
        {
            _task = null;
            _messenger.RequestPurge(typeof(TransferAccountsUpdatedMesssage));
        }
    }
}
