/*
 * Inquiry kinds: transaction, bill pay or transfer, with TRANSACTION as 0.
 */
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Core.Models
{
    public enum InquiryType
    {
        TRANSACTION,
        BILLPAY,
        TRANSFER
    }
}
