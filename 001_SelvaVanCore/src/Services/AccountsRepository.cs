/*
 * Caches one accounts request as a task shared by all callers. UpdateAccounts forces a fresh fetch
 * and announces it through the messenger, while NotifyNicknameChanged edits the cached response in
 * place and announces the rename, so later reads see it without another request.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services.API.Account;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.Services
{
    public class AccountsRepository : BaseRepository<Response>, IAccountsRepository
    {
        readonly IAccountService _service;
        readonly IMvxMessenger _messenger;
        public AccountsRepository(IAccountService service, IMvxMessenger messenger, IInvalidateCacheService invalidateService) : base(invalidateService)
        {
            _service = service;
            _messenger = messenger;
        }
        /// <summary>
        /// Reuses the cached task unless ShouldReload asks for a new one, so callers arriving
        /// mid-request share the pending task.
        /// </summary>
        public Task<Models.API.Account.Response> FetchAccounts(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload)) _task = _service.GetAccounts(token);

            return _task;
        }

        public async Task UpdateAccounts()
        {
            var result = await Load.Get().Call(FetchAccounts, true);
            // Dropping a failed task makes the next FetchAccounts call issue a new request instead
            // of returning the failure.
            if (result.IsError) _task = null;
            else if (result.IsSuccess && result.Value != null) _messenger.Publish(new ReloadAccountsMessage(this));
        }

        public void NotifyNicknameChanged(string id, string nickname)
        {
            if (_task == null) return;
            // Result is read only once the task has succeeded, so this never blocks on a pending
            // request or throws on a failed one.
            if (_task.Status == TaskStatus.RanToCompletion)
            {
                var cardsInfo = _task.Result.CreditCardList;
                // Null lists count as empty.
                var allAccounts = (cardsInfo ?? Enumerable.Empty<BaseAccountInfo>())
                                  .Concat(_task.Result.LoanList ?? Enumerable.Empty<BaseAccountInfo>())
                                  .Concat(_task.Result.ShareList ?? Enumerable.Empty<BaseAccountInfo>())
                                  .Concat(_task.Result.MortgageList ?? Enumerable.Empty<BaseAccountInfo>())
                                  .Concat(_task.Result.InvestmentAccountList ?? Enumerable.Empty<BaseAccountInfo>())
                                  .ToList();

                // Only ShareInfo entries are renamed; any other kind or an unknown id changes
                // nothing and publishes nothing.
                var account = allAccounts.OfType<ShareInfo>().FirstOrDefault(af => af.Id == id);

                if (account != null)
                {
                    account.AccountNickName = nickname;
                    account.Description = nickname;
                    _messenger.Publish(new NicknameUpdatedMessage(this, id, nickname));
                }
            }
        }
    }
    public sealed class NicknameUpdatedMessage : MvxMessage
    {
        public string AccountId;
        public string NewNickname;
        public NicknameUpdatedMessage(object sender, string accountId, string newNickname) : base(sender)
        {
            this.AccountId = accountId;
            this.NewNickname = newNickname;
        }
    }
}
