/*
 * History response; Payments returns the inherited Info list of PaymentHistoryV2Info entries from
 * the InfoModel namespace.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2
{
    public class Response : BaseAPIResponse<IList<InfoModel.PaymentHistoryV2Info>>
    {
        public IList<InfoModel.PaymentHistoryV2Info> Payments
        {
           get { return Info; }
        }
    }
}
