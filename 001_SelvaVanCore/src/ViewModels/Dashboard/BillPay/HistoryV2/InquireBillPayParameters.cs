/*
 * Holds a history payment's id and its FromAccount value as read-only fields, copied once from the
 * payment record when it is constructed.
 */
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.InfoModel;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
    public class InquireBillPayParameters
    {
        public readonly string PaymentId;
        public readonly string AccountId;
        public InquireBillPayParameters(PaymentHistoryV2Info payment)
        {
            PaymentId = payment.PaymentId;
            AccountId = payment.FromAccount;
        }
    }
}
