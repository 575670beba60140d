/*
 * Delivery options payload holding the option list and an InitTransferFlow flag.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.DeliveryOptions
{
	public class OrderCardDeliveryInfo
	{
		public IList<CardDeliveryInfo> CardDeliveryOptions { get; set; }
		public bool InitTransferFlow { get; set; }
	}

}
