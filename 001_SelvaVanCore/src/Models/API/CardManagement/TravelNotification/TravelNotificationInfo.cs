/*
 * One TravelNotificationInfo model is used in both directions: Request wraps it for submission,
 * and Response returns it in Info. It lists the member's cards, the joint owners' cards grouped
 * under string keys, destinations, dates and comments. CardInfo exposes CardTypeString as a fixed
 * string key for its card type.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelvaVan.Core.Models.API.CardManagement.TravelNotification
{
	public class CardInfo
	{
		public string CardNumber { get; set; }
		public string CardDescription { get; set; }
		[JsonConverter(typeof(Converters.CardTypeStringConverter))]
		public CardInfoType CardType;
		public string ShareID { get; set; }
		public string ShareDescription { get; set; }

		public string CardTypeString
		{
			get
			{
				switch (CardType)
				{
					case CardInfoType.CreditCard:
						return "CardTypeCreditCard";
					case CardInfoType.IandE:
						return "CardTypeIandE";
					case CardInfoType.VisaDebitCard:
						return "CardTypeVisaDebitCard";
					// Any CardInfoType value outside the three cases, including undefined numeric
					// values, returns CardTypeUnknown.
					default:
						return "CardTypeUnknown";
				}
			}
		}
	}

	public sealed class Request : BaseAPIRequest
	{
		public TravelNotificationInfo TravelNotificationInfo { get; set; }
	}

	public class Response : BaseAPIResponse<TravelNotificationInfo>
	{
	}

	public class TravelNotificationInfo
	{
		public bool IsAvailable { get; set; }
		public List<CardInfo> Cards { get; set; }
		public Dictionary<string, List<CardInfo>> JointOwners { get; set; }
		public string Destinations { get; set; }
		public DateTime DepartureDate { get; set; }
		public DateTime ReturnDate { get; set; }
		public string MemberName { get; set; }
		public string Comments { get; set; }
	}
}
