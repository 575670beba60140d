/*
 * Wraps an aggregate bill-pay history filter as navigation parameters and passes it unchanged to
 * the base constructor.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
	public class BillPayHistoryFiltersAggregateParameters : BaseHistoryFilterParameters
	{
	    public BillPayHistoryFiltersAggregateParameters(
	        BillPayAggregateHistoryFilter filter) : base(
	        filter)
	    {
	    }
	}
}
