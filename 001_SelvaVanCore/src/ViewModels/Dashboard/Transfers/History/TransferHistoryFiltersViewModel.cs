/*
 * Backs the transfer-history filter screen. Prepare stores the incoming parameters and sets the
 * title. Applying the filter publishes a TransferFilterUpdatedMessage through the messenger and
 * then closes the screen. The published filter is a new TransferHistoryFilter built from the
 * amount, date and day-range values held on the HistoryFiltersViewModel base, not the one passed
 * in. Initialize and Resume each call the analytics hook, which does nothing for transfers.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Core.ViewModels.Utils;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Range = SelvaVan.Core.Models.Range;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryFiltersViewModel : HistoryFiltersViewModel, IHistoryFiltersViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<TransferHistoryFilterParameters>
    {
        /// <summary>
        /// Subscribers read Filter from this message. It is assigned by an object initializer after
        /// construction, so it is null until then.
        /// </summary>
        public sealed class TransferFilterUpdatedMessage : MvxMessage
        {
            public TransferHistoryFilter Filter;

            public TransferFilterUpdatedMessage(object sender) : base(sender)
            {
            }
        }

        #region Overriden properties

        public override string HelpKey => ViewModelNameConstants.TransfersHistoryFilters;

        public override string ScreenTitle
        {
            get
            {
                return StringServices.LocalizedString(MvxMessageConstants.res_screen_filter_transfer_history_title);
            }
        }

        #endregion

        #region IHistoryFiltersViewModel implementation

        /// <summary>
        /// Must run before DoUpdateFilter, which reads HistoryFilterParameters.Filter.
        /// </summary>
        public void Prepare(TransferHistoryFilterParameters parameters)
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

        #endregion

        public void TriggerScreenAnalytics()
        {
            //nothing to do for Transfers
        }

        public override async Task DoUpdateFilter()
        {
            var alertService = Mvx.Resolve<IAlertService>();

            // If the filter passed in is null or not a transfer filter, nothing is published and
            // the screen stays open.
            if (HistoryFilterParameters.Filter as TransferHistoryFilter == null)
                return;

            _messengerService.Publish(new TransferFilterUpdatedMessage(this) {
                Filter = new TransferHistoryFilter {
                    AmountRange = new Range(AmountRangeFrom, AmountRangeTo),
                    HistoryDateRange = HistoryFilterUtils.GetDateRangeOrDefault(DateRangeFromText, DateRangeToText),
                    HistoryDayRange = LastSelectedDayRange
                }
            });
            // Closing comes after Publish, so subscribers get the new filter before the screen
            // goes.
            await Close();
        }
    }
}
