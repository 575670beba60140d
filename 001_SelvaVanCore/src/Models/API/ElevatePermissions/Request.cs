/*
 * ElevationToken is sent and read under the JSON name SecureId.
 */
using Newtonsoft.Json;

namespace SelvaVan.Core.Models.API.ElevatePermissions
{
	public sealed class Request : BaseAPIRequest
	{
		[JsonProperty("SecureId")]
		public string ElevationToken;
	}
}
