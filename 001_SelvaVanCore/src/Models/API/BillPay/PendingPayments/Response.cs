/*
 * Pending payments response; PendingPayments returns the inherited Info list of PendingPaymentInfo
 * entries.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.PendingPayments
{
	public class Response : BaseAPIResponse<IList<PendingPaymentInfo>>
    {
        public IList<PendingPaymentInfo> PendingPayments
        {
           get { return Info; }
        }
    }
}
