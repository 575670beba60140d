/*
 * Public settings: AldevoRouting and AldevoAddress return the uppercase payload fields unchanged,
 * with no fallback when they are null.
 */
namespace SelvaVan.Core.Models.API.Configuration.PublicConfiguration
{
	public class Response : BaseAPIResponse<PublicConfig>
	{
		public string AldevoRouting => Info.ALDEVOROUTING;

		public string AldevoAddress => Info.ALDEVOADDRESS;
	}

	public sealed class PublicConfig
	{
		public string ALDEVOROUTING;
		public string ALDEVOADDRESS;
	}
}
