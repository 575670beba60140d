/*
 * Card activation result; ActivatedCardType is converted to and from JSON by the custom
 * CardTypeStringConverter.
 */
using Newtonsoft.Json;
using SelvaVan.Core.Converters;

namespace SelvaVan.Core.Models.API.CardManagement.Activate
{
	public class ActivatedCardInfo
	{
		public bool IsActivated;

		[JsonConverter(typeof(CardTypeStringConverter))]
		public CardInfoType ActivatedCardType;
	}
}
