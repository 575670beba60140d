/*
 * Payment repeat intervals. ONETIME is -1, and the recurring ones run 1 to 8.
 */
namespace SelvaVan.Core.Models.API.BillPay
{
    public enum PaymentFrequencyType
    {
        ONETIME = -1,
        WEEKLY = 1,
        BIWEEKLY = 2,
        FOURWEEKS = 3,
        MONTHLY = 4,
        BIMONTHLY = 5,
        QUARTERLY = 6,
        SEMIANNUALLY = 7,
        ANNUALLY = 8
    }
}
