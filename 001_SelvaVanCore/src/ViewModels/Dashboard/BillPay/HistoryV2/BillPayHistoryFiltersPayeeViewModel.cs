/*
 * Drives the filter screen for one payee's bill-pay payment history. Prepare stores the incoming
 * parameters and sets the title, and Initialize and Resume each finish the base step before
 * calling the analytics hook. DoUpdateFilter lets the base class apply the filter first. If the
 * current filter is a payee filter, it then publishes a message with a new filter built from the
 * screen's amount, date and day-range values, keeping the original payee id and filter state. The
 * screen then closes.
 */
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Utils;
using System;
using System.Threading.Tasks;
using static SelvaVan.Core.Services.StringServices;
using Range = SelvaVan.Core.Models.Range;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
    public class BillPayHistoryFiltersPayeeViewModel : HistoryFiltersViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<BillPayHistoryFiltersPayeeParameters>
    {

        /// <summary>
        /// Subscribers get the updated payee filter through the Filter field, which the publisher
        /// fills in after construction.
        /// </summary>
        public sealed class BillPayPayeeHistoryFilterUpdatedMessage : MvvmCross.Plugins.Messenger.MvxMessage
        {
            public BillPayPayeeHistoryFilter Filter;
            public BillPayPayeeHistoryFilterUpdatedMessage(object sender) : base(sender)
            {
            }
        }

        public override string HelpKey => "payee_payment_history_filters";

        public override  string ScreenTitle => LocalizedString(CommonStrings.SELECT_FILTERS);

        /// <summary>
        /// DoUpdateFilter later reads the filter from the HistoryFilterParameters stored here.
        /// </summary>
        public void Prepare(BillPayHistoryFiltersPayeeParameters parameters)
        {
            HistoryFilterParameters = parameters;
            Title = ScreenTitle;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            TriggerScreenAnalytics();
        }

        public override void Resume()
        {
            base.Resume();
            TriggerScreenAnalytics();
        }

        public void TriggerScreenAnalytics()
        {
        }
      
        public override async Task DoUpdateFilter()
        {
            await base.DoUpdateFilter();

            // The cast gives null for any other filter type, and then nothing is published.
            var f = HistoryFilterParameters.Filter as BillPayPayeeHistoryFilter;
            if (f != null)
            {
                _messengerService.Publish(new BillPayPayeeHistoryFilterUpdatedMessage(this)
                {
                    Filter = new BillPayPayeeHistoryFilter
                    {
                        PayeeId = f.PayeeId,
                        AmountRange = new Range(AmountRangeFrom, AmountRangeTo),
                        HistoryDateRange = HistoryFilterUtils.GetDateRangeOrDefault(DateRangeFromText, DateRangeToText),
                        HistoryDayRange = LastSelectedDayRange,
                        FilterState = HistoryFilterParameters.Filter.FilterState
                    }
                });
            }
            // The screen closes whether or not a message was published.
            await Close();
        }
    }
}
