/*
 * Card delivery option with a shipping type serialized by name, a cost and messages, plus dollar
 * formatting of that cost.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.CardManagement.DeliveryOptions
{
	public class CardDeliveryInfo
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public DeliveryOptsShippingType ShippingType { get; set; }

		public string Description { get; set; }
		public string ShippingTimeFrame { get; set; }
		public decimal Cost { get; set; }
		public IList<BaseAPIResponse.MessageStruct> Messages;
		public bool IsAvailable { get; set; }

		public static string FormatCost(decimal cost) 
		{
			// Whole amounts drop the cents: 5 or 5.00 gives "$5", while 5.5 gives "$5.50"; the
			// decimal separator follows the current culture.
			if (cost % 1 == 0)
				return String.Format("${0:0}", cost);
			return String.Format("${0:#0.00}", cost);
		}

		public string FormatCost() 
		{
			return FormatCost (Cost);
		}

	}

}
