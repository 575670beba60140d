/*
 * Declares the Refit contract for secure messaging: reading a folder of messages, composing,
 * listing categories, marking messages read and deleting them. Refit places folder names and
 * message id strings into the query string. The POSTs also carry either a BaseAPIRequest or a
 * compose request as the body.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;
using SelvaVan.Core.Models.API;

namespace SelvaVan.Core.Services.API.SecureMessages
{
    using RetrieveMessages = Models.API.SecureMessaging.RetrieveMessages;
    using ComposeMessage = Models.API.SecureMessaging.ComposeMessage;
    using MessageCategories = Models.API.SecureMessaging.MessageCategories;

    public interface ISecureMessagesService
    {
        [Get("/SecureMessage/Messages?messageFolder={messageFolder}")]
        Task<RetrieveMessages.Response> RetrieveMessages(string messageFolder, CancellationToken token);

        [Post("/SecureMessage/ComposeMessage")]
        Task<BooleanResponse> ComposeMessage([Body] ComposeMessage.Request request, CancellationToken token);

        [Get("/SecureMessage/MessageCategories")]
        Task<MessageCategories.Response> MessageCategories(CancellationToken token);

        /// <summary>
        /// messageIds is passed as one string and URL-encoded into the query. Unlike most methods
        /// here, the body parameter comes before it in the signature.
        /// </summary>
        [Post("/SecureMessage/MarkMessageAsRead?messageIds={messageIds}")]
        Task<BooleanResponse> MarkMessageAsRead([Body] BaseAPIRequest dummy, string messageIds, CancellationToken token);

        [Post("/SecureMessage/DeleteMessage?messageIds={messageIds}")]
        Task<BooleanResponse> DeleteMessages([Body] BaseAPIRequest dummy, string messageIds, CancellationToken token);
    }
}
