/*
 * Carries one TransferHistoryInfo record, given to the constructor and exposed as a public field,
 * as navigation parameters for transfer history detail.
 */
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryDetailParameters
    {
        public TransferHistoryInfo _transferHistoryInfo;

        public TransferHistoryDetailParameters(TransferHistoryInfo transferHistoryInfo)
        {
            _transferHistoryInfo = transferHistoryInfo;
        }
    }
}
