/*
 * Payment states with NOTSET as 0, so a default value reads as unset.
 */
namespace SelvaVan.Core.Models.API.BillPay
{
    public enum PaymentType
    {
        NOTSET = 0,
        PENDING = 1,
        PAID = 2
    }
}
