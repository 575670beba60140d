/*
 * Card payment info response; CardPaymentInfoList returns the inherited Info list of PaymentInfo
 * entries unchanged.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.CreditCardPayment
{
	public class Response : BaseAPIResponse<IList<PaymentInfo>>
    {
        public IList<PaymentInfo> CardPaymentInfoList
        {
            get
            {
                return Info;
            }
        }
    }
}
