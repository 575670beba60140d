/*
 * Runs the filter screen for aggregate bill-pay history. Navigation first calls Prepare with
 * parameters that hold the current filter, and then Initialize fires the screen analytics hook.
 * When the user applies the filter, DoUpdateFilter runs the base update and publishes a message
 * with a newly built aggregate filter through the messenger. It then closes the screen.
 */
using SelvaVan.Core.Models;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Analytics;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
	public class BillPayHistoryFiltersAggregateViewModel :
	 HistoryFiltersViewModel,
	 IMvxViewModel<BillPayHistoryFiltersAggregateParameters>
	{
	    /// <summary>
	    /// Published when the filter is applied. Subscribers read Filter to get the amount range,
	    /// date range, day range and state that were chosen.
	    /// </summary>
	    public sealed class BillPayAggregateHistoryFilterUpdatedMessage : MvxMessage
	    {
	        public BillPayAggregateHistoryFilter Filter;

	        public BillPayAggregateHistoryFilterUpdatedMessage(object sender) : base(sender)
	        {
	        }
	    }

		public override string HelpKey => AnalyticsConstants.HelpScreenKeys.BillPayAggregateKey;

		public override string ScreenTitle => StringServices.LocalizedString(AnalyticsConstants.ScreenTitles.BillPayHistoryFilter);

		/// <summary>
		/// Must run before the screen is used, because DoUpdateFilter reads
		/// HistoryFilterParameters.Filter.
		/// </summary>
		public void Prepare(BillPayHistoryFiltersAggregateParameters parameters)
		{
			HistoryFilterParameters = parameters;
			Title = ScreenTitle;
		}

        public override async Task Initialize()
        {
            await base.Initialize();

            TriggerScreenAnalytics();
        }

		public void TriggerScreenAnalytics()
		{
		}

		public override async Task DoUpdateFilter()
		{
            await base.DoUpdateFilter();

            // A message is published only when the screen was opened with an aggregate filter. For
            // any other filter type no message is sent, but the screen still closes.
            if (HistoryFilterParameters.Filter is BillPayAggregateHistoryFilter)
            {
                // The date range is built from the two date texts by
                // HistoryFilterUtils.GetDateRangeOrDefault. FilterState is copied from the
                // incoming filter, not taken from screen fields.
                _messengerService.Publish(new BillPayAggregateHistoryFilterUpdatedMessage(this)
                {
                    Filter = new BillPayAggregateHistoryFilter
                    {
                        AmountRange = new Range(AmountRangeFrom, AmountRangeTo),
                        HistoryDateRange = HistoryFilterUtils.GetDateRangeOrDefault(DateRangeFromText, DateRangeToText),
                        HistoryDayRange = LastSelectedDayRange,
                        FilterState = HistoryFilterParameters.Filter.FilterState,
                    }
                });
            }

            // The screen closes whether or not a message was published.
            await Close();
		}
	}
}
