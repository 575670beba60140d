/*
 * Replacement card entry that extends CardInfo with availability, an optional nullable
 * MessageStruct and the name on the card.
 */
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;

namespace SelvaVan.Core.Models.API.CardManagement.CardsToReplace
{
	public class ReplaceCardInfo : CardInfo
	{
        public bool IsAvailable { get; set; }
		public BaseAPIResponse.MessageStruct? Message;
		public string NameOnCard { get; set; }
	}
}
