/*
 * Declares the Refit contract for remote check deposit: history and pending lists, their details,
 * destination accounts, front image upload, submission, deleting a pending item and enrollment.
 * Refit generates the implementation. Get and Post attributes give each path, Body parameters are
 * serialized as the request body, and placeholders such as {depositId} are filled from the
 * matching argument.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;
using SelvaVan.Core.Models.API;

namespace SelvaVan.Core.Services.API.Deposit
{
    using History = Models.API.Deposit.History.Response;
    using FrontImage = Models.API.Deposit.FrontImage;
    using ListDestinationAccounts = Models.API.Deposit.ListDestinationAccounts;
    using Submit = Models.API.Deposit.Submit;
    using DepositDetail = Models.API.Deposit.Detail.Response;

    public interface IDepositService
    {
        [Get("/Deposit/History")]
        Task<History> History(CancellationToken token);

        [Get("/Deposit/Pending")]
        Task<History> Pending(CancellationToken token);

        [Get("/Deposit/ListDestinationAccounts")]
        Task<ListDestinationAccounts.Response> DestinationAccounts(CancellationToken token);

        /// <summary>
        /// The front image and the final submission are separate calls, each with its own request
        /// model and a StringResponse reply.
        /// </summary>
        [Post("/Deposit/FrontImageV2")]
        Task<StringResponse> FrontImage([Body]FrontImage.Request request, CancellationToken token);

        [Post("/Deposit/SubmitV2")]
        Task<StringResponse> Submit([Body]Submit.Request request, CancellationToken token);

        [Get("/Deposit/HistoryDetail?DepositId={depositId}")]
        Task<DepositDetail> HistoryDetail(string depositId, CancellationToken token);

        [Get("/Deposit/PendingDetail?DepositId={depositId}")]
        Task<DepositDetail> PendingDetail(string depositId, CancellationToken token);

        /// <summary>
        /// The deposit id travels in the query string, while a BaseAPIRequest is still sent as the
        /// body of the POST.
        /// </summary>
        [Post("/Deposit/DeletePending?DepositId={depositId}")]
        Task<BooleanResponse> DeletePending(string depositId, [Body] BaseAPIRequest dummy, CancellationToken token);

        [Get("/Deposit/IsEnrolled")]
        Task<BooleanResponse> IsEnrolled(CancellationToken token);

        [Post("/Deposit/Enroll")]
        Task<BooleanResponse> Enroll([Body] BaseAPIRequest dummy, CancellationToken token);
    }
}
