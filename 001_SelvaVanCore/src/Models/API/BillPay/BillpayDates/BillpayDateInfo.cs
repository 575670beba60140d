/*
 * Bill-pay date info that adds nothing to the inherited DateInfo members.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.BillPay.BillpayDates
{
    public class BillpayDateInfo : DateInfo
    {
    }
}
