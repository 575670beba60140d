/*
 * Payee list response; Accounts returns the inherited Info list of payees.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.Payees
{
    public class Response : BaseAPIResponse<IList<BillPayee>>
    {
        public IList<BillPayee> Accounts
        {
           get { return Info; }
        }
    }
}
