/*
 * Delivery options response; both properties read through Info, so each throws
 * NullReferenceException when Info is null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.CardManagement.DeliveryOptions
{
	public sealed class Response : BaseAPIResponse<OrderCardDeliveryInfo>
	{
		public IList<CardDeliveryInfo> CardDeliveryOptions
		{
			get 
			{
				return this.Info.CardDeliveryOptions;
			}
		}

		public bool InitTransferFlow
		{
			get 
			{
				return this.Info.InitTransferFlow;
			}
		}
	}
}
