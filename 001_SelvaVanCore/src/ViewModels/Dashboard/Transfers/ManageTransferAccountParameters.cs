/*
 * Wraps the selected payee's TransferPayeeInfo so it can be passed as one parameter when managing
 * a transfer account.
 */
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers
{
    public class ManageTransferAccountParameters
    {
        public ManageTransferAccountParameters(TransferPayeeInfo payeeInfo)
        {
            PayeeInfo = payeeInfo;
        }

        public TransferPayeeInfo PayeeInfo { get; set; }
    }
}
