/*
 * Declares the Refit contract for moving money. It covers choosing source and destination
 * accounts, transfer dates, submitting transfers, managing pending transfers and transfer history,
 * and maintaining external transfer accounts with routing validation, micro-deposit checks and
 * nicknames. Refit generates each method as one HTTP call, with paths from the Get and Post
 * attributes and Body arguments serialized as JSON. ToAccounts takes the chosen source account as
 * its body, so destinations are requested per source account. Inquiry posts to the secure
 * messaging path rather than a Transfer path.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.Transfer.AddTransferAccount;
using SelvaVan.Core.Models.API.Transfer.DeletePendingTransfer;
using SelvaVan.Core.Models.API.Transfer.DeleteTransferAccount;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SelvaVan.Core.Models.API.Transfer.History;
using SelvaVan.Core.Models.API.Transfer.SubmitTransfer;
using SelvaVan.Core.Models.API.Transfer.TransferDates;
using SelvaVan.Core.Models.API.Transfer.TransferInquiry;
using SelvaVan.Core.Models.API.Transfer.UpdateNickName;
using SelvaVan.Core.Models.API.Transfer.UpdatePendingTransfer;
using SelvaVan.Core.Models.API.Transfer.VerifyDeposit;

namespace SelvaVan.Core.Services.API.Transfer
{
    using TransferPayeeResponse = Models.API.Transfer.GetTransferPayee.Response;
    using AccountsResponse = Models.API.Transfer.Accounts.Response;
    using GetPendingTransfersResponse = Models.API.Transfer.GetPendingTransfers.Response;
    using TransferDatesResponse = Models.API.Transfer.TransferDates.Response;
    using GetTransferHistoryResponse = Models.API.Transfer.GetTransferHistory.Response;
    using SubmitTransfer = Models.API.Transfer.SubmitTransfer;
    using UpdatePendingTransfer = Models.API.Transfer.UpdatePendingTransfer;
    using DeletePendingTransfer = Models.API.Transfer.DeletePendingTransfer;
    using AddTransferAccount = Models.API.Transfer.AddTransferAccount;
    using DeleteTransferAccount = Models.API.Transfer.DeleteTransferAccount;
    using VerifyDeposit = Models.API.Transfer.VerifyDeposit;
    using UpdateNickName = Models.API.Transfer.UpdateNickName;
    using Inquire = Models.API.Transfer.TransferInquiry;

    public interface ITransferService
    {
        [Get("/Transfer/GetTransferPayee")]
        [Headers("Content-Type: application/json")]
        Task<TransferPayeeResponse> GetTransferPayees(CancellationToken token);

        /// <summary>
        /// Destinations are requested with a POST whose body is the source account, so each source
        /// account can yield a different list.
        /// </summary>
        [Post("/Transfer/ToAccountsv2")]
        [Headers("Content-Type: application/json")]
        Task<AccountsResponse> ToAccounts([Body] TransferAccountInfo fromAccount, CancellationToken token);

        [Get("/Transfer/FromAccountsv2")]
        [Headers("Content-Type: application/json")]
        Task<AccountsResponse> FromAccounts(CancellationToken token);

        /// <summary>
        /// Takes the same TransferAccountInfo body type as ToAccounts and returns the same
        /// AccountsResponse shape.
        /// </summary>
        [Post("/Transfer/OtherMemberAccounts")]
        Task<AccountsResponse> OtherMemberAccounts([Body] TransferAccountInfo request, CancellationToken token);

        [Post("/Transfer/SubmitTransferv2")]
        [Headers("Content-Type: application/json")]
        Task<BooleanResponse> SubmitTransfer([Body] SubmitTransfer.Request request, CancellationToken token);

        [Get("/Transfer/GetPendingTransfers")]
        Task<GetPendingTransfersResponse> GetPendingTransfers(CancellationToken token);

        /// <summary>
        /// UpdatePendingTransfer and DeletePendingTransfer each post their own request model and
        /// report the outcome as a BooleanResponse.
        /// </summary>
        [Post("/Transfer/UpdatePendingTransfer")]
        Task<BooleanResponse> UpdatePendingTransfer([Body] UpdatePendingTransfer.Request request, CancellationToken token);

        [Post("/Transfer/DeletePendingTransfer")]
        Task<BooleanResponse> DeletePendingTransfer([Body] DeletePendingTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Adding an account returns a StringResponse rather than a boolean. VerifyDeposit posts
        /// micro-deposit amounts through /Transfer/VerifyMicroDepositAmount.
        /// </summary>
        [Post("/Transfer/AddTransferAccount")]
        Task<StringResponse> AddTransferAccount([Body] AddTransferAccount.Request request, CancellationToken token);

        /// <summary>
        /// routingNumber has no placeholder in the path, so Refit sends it as a routingNumber query
        /// parameter on the GET.
        /// </summary>
        [Get("/Transfer/ValidateRouting")]
        Task<StringResponse> ValidateRouting(string routingNumber, CancellationToken token);

        [Post("/Transfer/DeleteTransferAccount")]
        Task<BooleanResponse> DeleteTransferAccount([Body] DeleteTransferAccount.Request request, CancellationToken token);

        [Post("/Transfer/VerifyMicroDepositAmount")]
        Task<BooleanResponse> VerifyDeposit([Body] VerifyDeposit.Request request, CancellationToken token);

        [Post("/Transfer/UpdateNickName")]
        Task<BooleanResponse> UpdateNickname([Body] UpdateNickName.Request request, CancellationToken token);

        [Post("/Transfer/TransferDatesv2")]
        Task<TransferDatesResponse> TransferDates([Body] Models.API.Transfer.TransferDates.Request request, CancellationToken token);

        /// <summary>
        /// GetTransferHistory and FilterTransferHistory share /Transfer/History. The GET sends no
        /// criteria, while the POST sends a History.Request body; both decode the same response
        /// type.
        /// </summary>
        [Get("/Transfer/History")]
        [Headers("Content-Type: application/json")]
        Task<GetTransferHistoryResponse> GetTransferHistory(CancellationToken token);

        [Post("/Transfer/History")]
        [Headers("Content-Type: application/json")]
        Task<GetTransferHistoryResponse> FilterTransferHistory([Body] Models.API.Transfer.History.Request request, CancellationToken token);

        /// <summary>
        /// Posts an Inquire request, an alias for the TransferInquiry model namespace, to
        /// /SecureMessage/Inquire.
        /// </summary>
        [Post("/SecureMessage/Inquire")]
        Task<BooleanResponse> Inquiry([Body] Inquire.Request inquiry, CancellationToken token);
    }
}
