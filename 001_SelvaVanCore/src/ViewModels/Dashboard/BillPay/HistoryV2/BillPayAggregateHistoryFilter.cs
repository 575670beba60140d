/*
 * Declares a filter type for aggregate bill-pay history that adds nothing of its own to
 * BaseHistoryFilter.
 */
using SelvaVan.Core.Models;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Analytics;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
	public class BillPayAggregateHistoryFilter : BaseHistoryFilter
	{
	}
}
