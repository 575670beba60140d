using SelvaVan.Core.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.SecureMessaging.ComposeMessage
{
	/// <summary>
	/// Request that sends a new secure message, or a reply to an existing conversation.
	/// </summary>
	public class Request : BaseAPIRequest
	{
		/// <summary>
		/// The category is serialized by enum name rather than by its number.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public MessageCategoryTypes MessageCategoryType;
		/// <summary>
		/// Mobile Account Number masked (*****2145)
		/// </summary>
		/// <value>The subject.</value>
		public string Subject;
		/// <summary>
		/// Message text typed in by the user
		/// </summary>
		/// <value>The message body.</value>
		public string MessageBody;
		/// <summary>
		/// optional. Use when replying to a conversation, not when a new message is being sent.
		/// </summary>
		public int? ParentMessageId = 0;
	}
}
