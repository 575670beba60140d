/*
 * Transfer-history filter that adds nothing, inheriting all behavior from BaseHistoryFilter.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryFilter : BaseHistoryFilter
    {
    }
}
