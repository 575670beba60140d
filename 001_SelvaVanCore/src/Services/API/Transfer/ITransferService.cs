using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Refit;

using Entities = SelvaVan.Core.Models.API.Transfer;
using Accounts = SelvaVan.Core.Models.API.Transfer.Accounts;
using GetTransferPayee = SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SubmitTransfer = SelvaVan.Core.Models.API.Transfer.SubmitTransfer;
using GetPendingTransfers = SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;
using UpdatePendingTransfer = SelvaVan.Core.Models.API.Transfer.UpdatePendingTransfer;
using DeletePendingTransfer = SelvaVan.Core.Models.API.Transfer.DeletePendingTransfer;
using AddTransferAccount = SelvaVan.Core.Models.API.Transfer.AddTransferAccount;
using DeleteTransferAccount = SelvaVan.Core.Models.API.Transfer.DeleteTransferAccount;
using VerifyDeposit = SelvaVan.Core.Models.API.Transfer.VerifyDeposit;
using UpdateNickName = SelvaVan.Core.Models.API.Transfer.UpdateNickName;
using TransferDates = SelvaVan.Core.Models.API.Transfer.TransferDates;
using History = SelvaVan.Core.Models.API.Transfer.History;
using GetTransferHistory = SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using TransferInquiry = SelvaVan.Core.Models.API.Transfer.TransferInquiry;

namespace SelvaVan.Core.Services.API.Transfer
{
    /// <summary>
    /// Transfer service.
    /// </summary>
    /// <remarks>
    /// Refit interface for transfers, payees, external accounts and transfer history.
    /// </remarks>
    public interface ITransferService
    {
        /// <summary>
        /// Gets the transfer payees.
        /// </summary>
        /// <returns>The transfer payees.</returns>
        /// <param name="token">Token.</param>
        [Get("/Transfer/GetTransferPayee")]
        [Headers("Content-Type: application/json")]
        Task<GetTransferPayee.Response> GetTransferPayees(CancellationToken token);

        /// <summary>
        /// Transfers to accounts.
        /// </summary>
        /// <returns>The accounts.</returns>
        /// <param name="fromAccount">From account.</param>
        /// <param name="token">Token.</param>
        /// <remarks>
        /// The destination accounts depend on the chosen source account, which is posted as the
        /// body.
        /// </remarks>
        [Post("/Transfer/ToAccountsv2")]
        [Headers("Content-Type: application/json")]
        Task<Accounts.Response> ToAccounts([Body] Accounts.TransferAccountInfo fromAccount, CancellationToken token);

        /// <summary>
        /// Gets the transfer from accounts.
        /// </summary>
        /// <returns>My transfer accounts.</returns>
        /// <param name="token">Token.</param>
        [Get("/Transfer/FromAccountsv2")]
        [Headers("Content-Type: application/json")]
        Task<Accounts.Response> FromAccounts(CancellationToken token);

        /// <summary>
        /// Gets the other member account transfer from accounts.
        /// </summary>
        /// <returns>The other member accounts.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        /// <remarks>
        /// Unlike its neighbours this call sets no JSON Content-Type header.
        /// </remarks>
        [Post("/Transfer/OtherMemberAccounts")]
        Task<Accounts.Response> OtherMemberAccounts([Body] Accounts.TransferAccountInfo request, CancellationToken token);

        /// <summary>
        /// Submits a transfer.
        /// </summary>
        /// <returns>The transfer.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/SubmitTransferv2")]
        [Headers("Content-Type: application/json")]
        Task<Models.API.BooleanResponse> SubmitTransfer([Body] SubmitTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Gets the pending transfers.
        /// </summary>
        /// <returns>The pending transfers.</returns>
        /// <param name="token">Token.</param>
        [Get("/Transfer/GetPendingTransfers")]
        Task<GetPendingTransfers.Response> GetPendingTransfers(CancellationToken token);

        /// <summary>
        /// Updates the pending transfer.
        /// </summary>
        /// <returns>The pending transfer.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/UpdatePendingTransfer")]
        Task<Models.API.BooleanResponse> UpdatePendingTransfer([Body] UpdatePendingTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Deletes the pending transfer.
        /// </summary>
        /// <returns>The pending transfer.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/DeletePendingTransfer")]
        Task<Models.API.BooleanResponse> DeletePendingTransfer([Body] DeletePendingTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Adds the transfer account.
        /// </summary>
        /// <returns>The transfer account.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/AddTransferAccount")]
        Task<Models.API.StringResponse> AddTransferAccount([Body] AddTransferAccount.Request request, CancellationToken token);

        /// <summary>
        /// Validates the routing.
        /// </summary>
        /// <returns>The routing.</returns>
        /// <param name="routingNumber">Request.</param>
        /// <param name="token">Token.</param>
        /// <remarks>
        /// The route has no {routingNumber} placeholder, so Refit sends the parameter as the query
        /// string ?routingNumber=...
        /// </remarks>
        [Get("/Transfer/ValidateRouting")]
        Task<Models.API.StringResponse> ValidateRouting(string routingNumber, CancellationToken token);

        /// <summary>
        /// Deletes the transfer account.
        /// </summary>
        /// <returns>The transfer account.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/DeleteTransferAccount")]
        Task<Models.API.BooleanResponse> DeleteTransferAccount([Body] DeleteTransferAccount.Request request, CancellationToken token);

        /// <summary>
        /// Verifies the deposit.
        /// </summary>
        /// <returns>The deposit.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/VerifyMicroDepositAmount")]
        Task<Models.API.BooleanResponse> VerifyDeposit([Body] VerifyDeposit.Request request, CancellationToken token);

        /// <summary>
        /// Updates the nickname.
        /// </summary>
        /// <returns>The nickname.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/UpdateNickName")]
        Task<Models.API.BooleanResponse> UpdateNickname([Body] UpdateNickName.Request request, CancellationToken token);

        /// <summary>
        /// Gets the transfer dates.
        /// </summary>
        /// <returns>The dates.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/TransferDatesv2")]
        Task<TransferDates.Response> TransferDates([Body] TransferDates.Request request, CancellationToken token);

        /// <summary>
        /// Gets the transfer history.
        /// </summary>
        /// <returns>The transfer history.</returns>
        /// <param name="token">Token.</param>
        /// <remarks>
        /// History is a GET with no filter; the POST on the same route below takes a filter in the
        /// body.
        /// </remarks>
        [Get("/Transfer/History")]
        [Headers("Content-Type: application/json")]
        Task<GetTransferHistory.Response> GetTransferHistory(CancellationToken token);

        /// <summary>
        /// Filters the transfer history.
        /// </summary>
        /// <returns>The transfer history.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        [Post("/Transfer/History")]
        [Headers("Content-Type: application/json")]
        Task<GetTransferHistory.Response> FilterTransferHistory([Body] History.Request request, CancellationToken token);

        /// <summary>
        /// Inquiry the specified inquiry and token.
        /// </summary>
        /// <returns>The inquiry.</returns>
        /// <param name="inquiry">Inquiry.</param>
        /// <param name="token">Token.</param>
        /// <remarks>
        /// Transfer inquiries are sent through the SecureMessage route, not a Transfer route.
        /// </remarks>
        [Post("/SecureMessage/Inquire")]
        Task<Models.API.BooleanResponse> Inquiry([Body] TransferInquiry.Request inquiry, CancellationToken token);
    }
}
