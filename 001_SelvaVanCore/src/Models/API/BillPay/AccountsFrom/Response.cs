/*
 * Bill-pay source account list response; Accounts returns the inherited Info list as is.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.AccountsFrom
{
    public class Response : BaseAPIResponse<IList<AccountFrom>>
    {
        public IList<AccountFrom> Accounts
        {
           get { return Info; }
        }
    }
}
