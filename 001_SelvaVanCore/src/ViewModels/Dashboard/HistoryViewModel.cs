/*
 * Holds the criteria for filtering transaction history and pairs them with a product name, so both
 * can travel as one object. A new TransactionFilter starts with zero-to-zero amount and
 * check-number ranges, a thirty-day window and the Both state, and its properties store whatever
 * is assigned.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core.Models;
using Range = SelvaVan.Core.Models.Range;
using MvvmCross.Plugins.Messenger;
using Conditions;

namespace SelvaVan.Core.ViewModels.Dashboard
{
    public class TransactionFilter
    {
        private Range _amountRange = new Range(0, 0);
        /// <summary>
        /// The setter stores the value as given, without comparing or checking its bounds.
        /// </summary>
        public Range AmountRange {
            get {
                return _amountRange;
            }
            set {
                _amountRange = value;
            }
        }
        private Range _checkNumRange = new Range(0, 0);
        public Range CheckNumRange {
            get {
                return _checkNumRange;
            }
            set {
                _checkNumRange = value;
            }
        }
        private DayRange _historyDayRange = SelvaVan.Core.Models.DayRange.THIRTY;
        public DayRange HistoryDayRange {
            get {
                return _historyDayRange;
            }
            set {
                _historyDayRange = value;
            }
        }
        private HistoryFilterState _filterState = HistoryFilterState.Both;
        public HistoryFilterState FilterState {
            get {
                return _filterState;
            }
            set {
                _filterState = value;
            }
        }
    }

    public class FilterTransactionsParameters
    {
        public readonly TransactionFilter Filter;
        public readonly string ProductName;
        /// <summary>
        /// Both fields are readonly and set only here, though the filter's own properties can still
        /// change afterwards; neither argument is checked.
        /// </summary>
        public FilterTransactionsParameters(TransactionFilter filter, string productName)
        {
            Filter = filter;
            ProductName = productName;
        }
    }


}
