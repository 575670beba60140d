/*
 * Payment history response; Payments returns the inherited Info list of PendingPaymentInfo
 * entries.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.PaymentHistory
{
    public class Response : BaseAPIResponse<IList<PendingPaymentInfo>>
    {
        public IList<PendingPaymentInfo> Payments
        {
           get { return Info; }
        }
    }
}
