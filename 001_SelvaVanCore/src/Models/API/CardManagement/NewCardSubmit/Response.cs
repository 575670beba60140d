/*
 * New-card submit result: Status is the nullable NewCardStatusOption held in Info, and it is null
 * when no status is set.
 */
using SelvaVan.Core.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.CardManagement.NewCardSubmit
{
	public class Response : BaseAPIResponse<NewCardStatusOption?>
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public NewCardStatusOption? Status => Info;
	}
}
