/*
 * Wraps a single payee id string, stored as given by the constructor, null included.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    public class ConfirmDepositParameters
    {
        public string PayeeId;
        public ConfirmDepositParameters(string payeeId)
        {
            PayeeId = payeeId;
        }
    }
}
