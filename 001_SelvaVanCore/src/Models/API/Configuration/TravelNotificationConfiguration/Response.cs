/*
 * Returns the maximum-days setting as a raw string, so callers must convert it before comparing
 * dates.
 */
namespace SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration
{
	public class Response : BaseAPIResponse<TravelNotificationConfig>
	{
		public string TravelNotificationMaxAllowedDays => Info.TRAVELNOTIFICATIONMAXALLOWEDDAYS;
	}

	public sealed class TravelNotificationConfig
	{
		public string TRAVELNOTIFICATIONMAXALLOWEDDAYS;
	}
}
