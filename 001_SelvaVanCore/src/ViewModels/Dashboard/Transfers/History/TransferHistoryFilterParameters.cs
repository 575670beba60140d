/*
 * Carries a history filter as navigation parameters, handing it straight to the base constructor.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryFilterParameters : BaseHistoryFilterParameters
    {
        public TransferHistoryFilterParameters(BaseHistoryFilter filter) : base(filter)
        {
        }
    }
}
