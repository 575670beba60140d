/*
 * Transfer payee contract: FetchAccounts returns GetTransferPayee.Response, chosen by forceReload
 * and a token. The nickname, deletion and update notices plus InvalidateCache keep the held payees
 * in step.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using MvvmCross.Platform;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;

namespace SelvaVan.Core.Services
{
    public interface ITransferAccountsRepository
    {
        /// <summary>
        /// Both the nickname change and the deletion name the payee by the payeeId string, and both
        /// are synchronous.
        /// </summary>
        void NotifyNicknameChanged(string payeeId, string nickname);

        void NotifyAccountDeleted(string payeeId);

        /// <summary>
        /// The update notice is async, unlike the other two notices, so callers can await it.
        /// </summary>
        Task NotifyAccountsUpdated();

        Task<Models.API.Transfer.GetTransferPayee.Response> FetchAccounts(bool forceReload, CancellationToken token);

        void InvalidateCache();
    }
}
