/*
 * Caches the bill-pay payee request as a task and broadcasts payee list changes to subscribers
 * through the MvvmCross messenger. FetchAccounts fills or reuses the cached task, and
 * InvalidateCache drops it. The notify methods either edit the cached list in place or force a new
 * fetch, then publish a NotifyBillPayeesUpdatedMessage.
 */
using System;
using Refit;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services.API.BillPay;
using System.Threading.Tasks;
using System.Threading;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using SelvaVan.Core.Messages;

namespace SelvaVan.Core.Services {

    public class BillPayeeAccountsRepository : BaseRepository, IBillPayeeAccountsRepository {

        /// <summary>
        /// A null value means nothing is cached.
        /// </summary>
        Task<Response> accounts;
        IBillPayService service;
        IMvxMessenger messenger;

        public BillPayeeAccountsRepository(IBillPayService service, IMvxMessenger messenger,
                                           IInvalidateCacheService invalidateService) : base(invalidateService) {
            this.service = service;
            this.messenger = messenger;
        }

        public Task<Response> FetchAccounts (bool forceReload, CancellationToken token) {
            if(ShouldReload(forceReload, accounts))
                accounts = service.Payees(token);

            return accounts;
        }

        public override void InvalidateCache () {
            accounts = null;
        }

        public void NotifyAccountDeleted (string payeeId) {
            // Result is read only after the task has completed successfully, so reading it never
            // blocks or rethrows a failure.
            if(accounts != null && accounts.Status == TaskStatus.RanToCompletion) {
                // The removal matches a BillPayee that carries only the id, so it depends on how
                // BillPayee compares for equality.
                accounts.Result.Accounts.Remove(new BillPayee { PayeeId = payeeId });
                messenger.Publish(new NotifyBillPayeesUpdatedMessage(this, accounts.Result.Accounts));
            }
        }

        public async Task NotifyAccountsUpdated () {
            // Passing true asks FetchAccounts to replace the cached task before publishing.
            var result = await Utilities.Load.Get().Call(FetchAccounts, true);

            if(result.IsSuccess && result.Value != null)
                messenger.Publish(new NotifyBillPayeesUpdatedMessage(this, result.Value.Accounts));

        }
    }

    public class NotifyBillPayeesUpdatedMessage : AldevoMessage<IList<BillPayee>> {
        public IList<BillPayee> Accounts {
            get { return MessageObject; }
        }

        public NotifyBillPayeesUpdatedMessage (object sender, IList<BillPayee> accounts) : base(sender, accounts) {
        }
    }
}
