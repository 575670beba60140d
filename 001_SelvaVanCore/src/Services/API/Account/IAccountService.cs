/*
 * Refit contract for account endpoints: the generated client turns each method into an HTTP call,
 * fills each {name} placeholder from the matching parameter, sends [Body] arguments as the request
 * body and deserializes the reply into the declared response type. Some calls share a path and
 * differ only by verb, and some take a body named dummy while the real inputs travel in the query
 * string.
 */
using SelvaVan.Core.Models.API.Account;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.CheckImage;
using SelvaVan.Core.Models.API.BalancePreview;
using SelvaVan.Core.Models.API.NickName;
using SelvaVan.Core.Models.API.Transactions;
using SelvaVan.Core.Models.API.Configuration.Rearrange;
using SelvaVan.Core.Models.API.TransactionInquiry;
using Refit;

namespace SelvaVan.Core.Services.API.Account
{
    public interface IAccountService
    {
        /// <summary>
        /// GET on Accountsv2 returns the whole list, while GetAccountDetail posts a Request to the
        /// same path to narrow the result.
        /// </summary>
        [Get("/Account/Accountsv2")]
        Task<Models.API.Account.Response> GetAccounts(CancellationToken token);

        [Post("/Account/Accountsv2")]
        Task<Models.API.Account.Response> GetAccountDetail([Body] Models.API.Account.Request request, CancellationToken token);

        /// <summary>
        /// Both the account id and the new nickname go in the query string, so the caller passes
        /// them unencoded and Refit escapes them; the BaseAPIRequest body only gives the POST a
        /// payload.
        /// </summary>
        [Post("/Account/UpdateNickName?accountId={accountId}&nickName={nickName}")]
        Task<Models.API.NickName.Response> UpdateNickName(string accountId, string nickName, [Body] BaseAPIRequest dummy, CancellationToken token);

        [Get("/Account/BalancePreview")]
        Task<Models.API.BalancePreview.Response> GetBalancePreview(CancellationToken token);

        [Get("/Account/Transactionsv2?accountId={accountID}")]
        Task<Models.API.Transactions.Response> GetTransactions(string accountID, CancellationToken token);

        [Get("/Account/CheckImagesv2?accountId={accountId}&transactionId={transactionId}")]
        Task<Models.API.CheckImage.Response> CheckImage(string accountID, string transactionId, CancellationToken token);

        /// <summary>
        /// Sends the reordered account ids as the body and gets back only a BooleanResponse, not
        /// the new list.
        /// </summary>
        [Post("/Account/Rearrangev2")]
        Task<BooleanResponse> Rearrange([Body] Models.API.Configuration.Rearrange.Request accountIDs, CancellationToken token);

        [Post("/Account/TransactionInquiryv2")]
        Task<BooleanResponse> Inquiry([Body] Models.API.TransactionInquiry.Request inquiry, CancellationToken token);

        /// <summary>
        /// Returns the MICR account number wrapped in a StringResponse, chosen by the same Request
        /// model as GetAccountDetail.
        /// </summary>
        [Post("/Account/MicrAccount")]
        Task<StringResponse> GetMicrAccountNumber([Body] Models.API.Account.Request request, CancellationToken token);
    }
}
