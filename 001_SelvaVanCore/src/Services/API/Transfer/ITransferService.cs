using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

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
    public interface ITransferService
    {
        /// <summary>
        /// Gets the transfer payees.
        /// </summary>
        /// <returns>The transfer payees.</returns>
        /// <param name="token">Token.</param>
        Task<GetTransferPayee.Response> GetTransferPayees(CancellationToken token);

        /// <summary>
        /// Transfers to accounts.
        /// </summary>
        /// <returns>The accounts.</returns>
        /// <param name="fromAccount">From account.</param>
        /// <param name="token">Token.</param>
        Task<Accounts.Response> ToAccounts(Accounts.TransferAccountInfo fromAccount, CancellationToken token);

        /// <summary>
        /// Gets the transfer from accounts.
        /// </summary>
        /// <returns>My transfer accounts.</returns>
        /// <param name="token">Token.</param>
        Task<Accounts.Response> FromAccounts(CancellationToken token);

        /// <summary>
        /// Gets the other member account transfer from accounts.
        /// </summary>
        /// <returns>The other member accounts.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Accounts.Response> OtherMemberAccounts(Accounts.TransferAccountInfo request, CancellationToken token);

        /// <summary>
        /// Submits a transfer.
        /// </summary>
        /// <returns>The transfer.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> SubmitTransfer(SubmitTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Gets the pending transfers.
        /// </summary>
        /// <returns>The pending transfers.</returns>
        /// <param name="token">Token.</param>
        Task<GetPendingTransfers.Response> GetPendingTransfers(CancellationToken token);

        /// <summary>
        /// Updates the pending transfer.
        /// </summary>
        /// <returns>The pending transfer.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> UpdatePendingTransfer(UpdatePendingTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Deletes the pending transfer.
        /// </summary>
        /// <returns>The pending transfer.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> DeletePendingTransfer(DeletePendingTransfer.Request request, CancellationToken token);

        /// <summary>
        /// Adds the transfer account.
        /// </summary>
        /// <returns>The transfer account.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.StringResponse> AddTransferAccount(AddTransferAccount.Request request, CancellationToken token);

        /// <summary>
        /// Validates the routing.
        /// </summary>
        /// <returns>The routing.</returns>
        /// <param name="routingNumber">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.StringResponse> ValidateRouting(string routingNumber, CancellationToken token);

        /// <summary>
        /// Deletes the transfer account.
        /// </summary>
        /// <returns>The transfer account.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> DeleteTransferAccount(DeleteTransferAccount.Request request, CancellationToken token);

        /// <summary>
        /// Verifies the deposit.
        /// </summary>
        /// <returns>The deposit.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> VerifyDeposit(VerifyDeposit.Request request, CancellationToken token);

        /// <summary>
        /// Updates the nickname.
        /// </summary>
        /// <returns>The nickname.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> UpdateNickname(UpdateNickName.Request request, CancellationToken token);

        /// <summary>
        /// Gets the transfer dates.
        /// </summary>
        /// <returns>The dates.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<TransferDates.Response> TransferDates(TransferDates.Request request, CancellationToken token);

        /// <summary>
        /// Gets the transfer history.
        /// </summary>
        /// <returns>The transfer history.</returns>
        /// <param name="token">Token.</param>
        Task<GetTransferHistory.Response> GetTransferHistory(CancellationToken token);

        /// <summary>
        /// Filters the transfer history.
        /// </summary>
        /// <returns>The transfer history.</returns>
        /// <param name="request">Request.</param>
        /// <param name="token">Token.</param>
        Task<GetTransferHistory.Response> FilterTransferHistory(History.Request request, CancellationToken token);

        /// <summary>
        /// Inquiry the specified inquiry and token.
        /// </summary>
        /// <returns>The inquiry.</returns>
        /// <param name="inquiry">Inquiry.</param>
        /// <param name="token">Token.</param>
        Task<Models.API.BooleanResponse> Inquiry(TransferInquiry.Request inquiry, CancellationToken token);
    }
}
