/*
 * A name and value table row that also holds the travel notification and card it describes, both
 * set once in the constructor.
 */
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
	public class MyTravelCardsInfoViewModel : NameValueRowViewModel
	{
		public CardInfo CardsInfo;
		public TravelNotificationInfo TravelNotificationInfo;

		/// <summary>
		/// Name and value go to the base row for display.
		/// </summary>
		public MyTravelCardsInfoViewModel(TravelNotificationInfo info, CardInfo cardInfo, string name, string value) : base(name, value)
		{
			TravelNotificationInfo = info;
			CardsInfo = cardInfo;
		}
	}
}
