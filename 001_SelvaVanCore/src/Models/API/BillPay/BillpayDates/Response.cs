/*
 * Bill-pay dates response; DateInfo returns the inherited Info payload.
 */
namespace SelvaVan.Core.Models.API.BillPay.BillpayDates
{
	public class Response : BaseAPIResponse<BillpayDateInfo>
	{
		public BillpayDateInfo DateInfo
		{
			get { return Info; }
		}
	}
}
