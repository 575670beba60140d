namespace SelvaVan.Core.Models.API.SecureMessaging.MarkMessageAsRead
{
	/// <summary>
	/// Request body for marking one or more secure messages as read.
	/// </summary>
	public class Request : BaseAPIRequest
	{
		/// <summary>
		/// Separate multiple Message IDs with a comma. (i.e. 105, 106, 148)
		/// </summary>
		public string messageIds;
	}
}
