using Newtonsoft.Json;

namespace SelvaVan.Core.Models.API.SecureMessaging.DeleteMessages
{
	/// <summary>
	/// The JsonProperty attribute sends the lower-case field under the key MessageIds.
	/// </summary>
	public class Request : BaseAPIRequest
	{
		/// <summary>
		/// Separate multiple Message IDs with a comma. (i.e. 105, 106, 148)
		/// </summary>
		[JsonProperty(PropertyName = "MessageIds")]
		public string messageIds;
	}
}
