/*
 * Account list contract: FetchAccounts takes a forceReload flag and a token, and
 * NotifyNicknameChanged, UpdateAccounts and InvalidateCache let callers report changes or drop
 * held state.
 */
using System.Threading;
using System.Threading.Tasks;

using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services.API.Account;
using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    public interface IAccountsRepository
    {
        void NotifyNicknameChanged(string id, string nickname);

        Task UpdateAccounts();

        Task<Response> FetchAccounts(bool forceReload, CancellationToken token);

        void InvalidateCache();
    }
}
