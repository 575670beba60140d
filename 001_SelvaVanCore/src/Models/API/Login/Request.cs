using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace SelvaVan.Core.Models.API.Login
{
	/// <summary>
	/// Login credentials, together with details describing the client device.
	/// </summary>
	public sealed class Request : BaseAPIRequest
	{
		/// <summary>
		/// The JsonProperty attribute sends Username under the key UserName, with a capital N.
		/// </summary>
		[JsonProperty(PropertyName = "UserName")]
		public string Username;
		public string Password;
		public string ClientSystemId;
		public UserClientSystemInfoStruct UserClientSystemInfo;
		/// <summary>
		/// Request source. Can be hybrid or native.
		/// </summary>
		public string Source;

		/// <summary>
		/// A struct, so it is never null and unset fields go out as defaults, with zero
		/// coordinates.
		/// </summary>
		public struct UserClientSystemInfoStruct
		{
			public string UserAgent;
			/// This should always be UWP, IPad, IPhone, or Android
			public string Platform;
			/// The deviceid will be passed in here.
			public string UniqueID;
			public double Latitude;
			public double Longitude;
		}
	}
}
