/*
 * Carries history filter settings, starting from an amount range of 0 to 0, the ninety days ending
 * today, and the default state.
 */
using System;
using SelvaVan.Core.Models;
using Range = SelvaVan.Core.Models.Range;
using SelvaVan.Core.ViewModels.Utils;

namespace SelvaVan.Core.ViewModels
{
   public class BaseHistoryFilter
    {
        public Range AmountRange { get; set;
                                        } = new Range(0, 0);
        /// <summary>
        /// Today is read when each filter is built, so the range ends on that day.
        /// </summary>
        public DateRange HistoryDateRange { get; set; } = new DateRange(HistoryFilterUtils.Get90DaysAgoDate(DateTime.Today), 
                                                                      DateTime.Today);
        public DayRange HistoryDayRange { get; set; } = DayRange.NINETY;
        public HistoryFilterState FilterState { get; set; } = HistoryFilterState.DEFAULT;
    }


  }
