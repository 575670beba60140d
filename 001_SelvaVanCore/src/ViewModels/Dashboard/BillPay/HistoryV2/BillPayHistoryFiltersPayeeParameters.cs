/*
 * Defines a history filter that adds a payee id. Its navigation parameters accept any
 * BaseHistoryFilter, not only payee filters.
 */
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
	public class BillPayPayeeHistoryFilter : BaseHistoryFilter
	{
		public string PayeeId;
	}

	public class BillPayHistoryFiltersPayeeParameters : BaseHistoryFilterParameters
	{
		public BillPayHistoryFiltersPayeeParameters(BaseHistoryFilter filter) : base(filter)
		{
		}
	}
}
