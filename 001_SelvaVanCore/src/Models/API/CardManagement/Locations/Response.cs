/*
 * Card-loss location lookup: Info is a dictionary from CreditCardLossLocation values to strings,
 * and Locations exposes it read-only.
 */
using System.Collections.Generic;
using SelvaVan.Core.Converters;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.CardManagement.Locations
{
	public class Response : BaseAPIResponse<Dictionary<CreditCardLossLocation, string>>
	{
		/// <summary>
		/// Locations has no setter, so values only arrive through Info.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public Dictionary<CreditCardLossLocation, string> Locations { get { return Info; } }
	}
}
