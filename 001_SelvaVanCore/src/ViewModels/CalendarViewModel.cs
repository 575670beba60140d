/*
 * Builds a scrollable month-by-month calendar of day view models for picking a date, decides which
 * days are enabled, and converts between dates and grid positions made of a month index and a day
 * slot. The constructor builds Months once, starting at the first of the current or the next
 * month, and stores that month in monthView; GetIndexForDate and GetDateForIndex both count from
 * it. Setting MinimumSpan, MaximumSpan, ContainerDates or PostDate recomputes SelectedIndexRange,
 * which holds a weak reference back to this view model so it can be walked over the Months grid.
 * MaximumSpan also re-evaluates every day against MaxAllowedDate, so MaxAllowedDate should be set
 * before it.
 */
namespace SelvaVan.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using SelvaVan.Core.Extensions;
    using Conditions;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using System.Windows.Input;
    using SelvaVan.Core.Services;

    public class CalendarViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Each month's Days list starts with one NoneDayModel placeholder per weekday before the
        /// 1st (Sunday counts as 0), then holds one DayViewModel per day, then gets placeholders
        /// until the count is a multiple of 14. For example, a 30-day month whose 1st is a
        /// Wednesday gets 3 leading placeholders, giving 33 cells, padded to 42.
        /// </summary>
        public CalendarViewModel(bool enableToday = true, bool enableThisMonth = true, bool enableSaturday = true, bool enableSunday = true,
            IList<DateTime> holidays = null, int maxMonths = 12)
        {
            DateTime today = System.DateTimeOffset.Now.ToServerTime().Date;
            // When the current month is disabled, now becomes the first of the next month, which
            // moves both the first month shown and the earliest enabled day; IsToday is also
            // compared against this value.
            DateTime now = (enableThisMonth) ? today : today.FirstOfTheMonth().AddMonths(1);

            DateTime firstDayOfMonth = now.FirstOfTheMonth();
            // monthView is readonly and set only here, so the grid's reference month is fixed for
            // the life of the view model.
            monthView = firstDayOfMonth;

            int monthIndex = 0;
            var months = new List<MonthViewModel>();
            // The loop runs exactly maxMonths times, and a maxMonths of zero or less leaves Months
            // empty.
            for (DateTime monthDate = firstDayOfMonth; monthIndex < maxMonths; monthDate = monthDate.AddMonths(1), ++monthIndex)
            {
                int daysInMonth = DateTime.DaysInMonth(monthDate.Year, monthDate.Month);
                var days = new List<DayViewModel>();
                // Casting DayOfWeek gives Sunday 0 through Saturday 6, so every week row starts on
                // Sunday.
                for (int i = 0; i < (int)monthDate.DayOfWeek; ++i)
                {
                    days.Add(new DayViewModel.NoneDayModel());
                }

                for (int day = 0; day < daysInMonth; ++day)
                {
                    DateTime date = monthDate.AddDays(day);
                    var dayVM = new DayViewModel(date);

                    // Because && binds tighter than ||, each clause disables a day on its own: a
                    // disallowed weekend day, a listed holiday (matched by exact DateTime value,
                    // time part included), now when today is disallowed, any day of today's month
                    // when this month is disallowed, or any day before now or more than one year
                    // after now.
                    if (date.DayOfWeek == DayOfWeek.Sunday && enableSunday == false ||
                        date.DayOfWeek == DayOfWeek.Saturday && enableSaturday == false ||
                        holidays != null && holidays.Contains(date) ||
                        date == now && enableToday == false ||
                        (date.Month == today.Month && date.Year == today.Year && enableThisMonth == false ||
                         (date < now || date > now.AddYears(1))))
                    {
                        // Do Not Enable Date
                        dayVM.Enabled = false;
                    }

                    dayVM.IsToday = date == now;

                    days.Add(dayVM);
                }

                // Pads to whole pairs of seven-day rows, for example 33 cells to 42; a count that
                // is already a multiple of 14, such as 28, gets no padding.
                while ((days.Count % 14) != 0)
                {
                    days.Add(new DayViewModel.NoneDayModel());
                }

                // The title is the full month name and four-digit year in the current UI culture;
                // monthIndex records the month's position in Months, which GetIndexForDate relies
                // on.
                months.Add(new MonthViewModel(monthIndex, monthDate.ToString("MMMM yyyy", System.Globalization.CultureInfo.CurrentCulture), days));
            }
            Months = months;
        }

        /// <summary>
        /// Overwrites the Enabled and SelectableDay values from the constructor for every cell, so
        /// weekend, holiday and current-month rules set there are replaced by a plain window: a day
        /// is enabled only from today up to MaxAllowedDate inclusive, and selectable whenever it is
        /// not after MaxAllowedDate. Placeholders keep reporting false, because NoneDayModel
        /// overrides the getters.
        /// </summary>
        private void upDateDatesAccordingToMaxDate(DateTime dateStart, DateTime dataMax)
        {
            var datte = System.DateTimeOffset.Now.ToServerTime().Date;
            foreach (var month in Months)
            {
                foreach (var day in month.Days)
                {
                    day.IsToday = (day.Date == datte.Date);
                    if (day.Date <= MaxAllowedDate)
                    {
                        day.SelectableDay = true;
                    }
                    else
                    {
                        day.SelectableDay = false;
                    }

                    if (day.Date < datte.Date || day.Date > MaxAllowedDate)
                    {
                        day.Enabled = false;
                    }
                    else
                    {
                        day.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Setting the minimum span also makes its start the selected date and selects the grid
        /// cells from its start to its end; the DateIndexRange constructor throws ArgumentException
        /// if the end's index comes before the start's.
        /// </summary>
        internal HorizonRange MinimumSpan
        {
            get { return _minimumDataSpan; }
            set
            {
                SetProperty(ref _minimumDataSpan, value);
                SelectedDate = _minimumDataSpan.Start;
                SelectedIndexRange = new DateIndexRange(GetIndexForDate(_minimumDataSpan.Start), GetIndexForDate(_minimumDataSpan.End), this);
            }
        }

        /// <summary>
        /// A span whose Start is DateTime.MinValue, as in a default HorizonRange, skips the per-day
        /// re-evaluation but still replaces SelectedIndexRange.
        /// </summary>
        internal HorizonRange MaximumSpan
        {
            get { return _maximumDataSpan; }
            set
            {
                SetProperty(ref _maximumDataSpan, value,"MaximumSpan");
                if (_maximumDataSpan.Start != DateTime.MinValue)
                {
                    upDateDatesAccordingToMaxDate(_maximumDataSpan.Start, MaxAllowedDate);
                }

                SelectedIndexRange = new DateIndexRange(GetIndexForDate(_maximumDataSpan.Start), GetIndexForDate(_maximumDataSpan.End), this);
            }
        }
        /// <summary>
        /// Read by upDateDatesAccordingToMaxDate as the last day that may be enabled or selected.
        /// </summary>
        DateTime _maxAllowedDate;
        /// <summary>
        /// Changed only from inside this class, through the span and PostDate setters.
        /// </summary>
        public DateIndexRange SelectedIndexRange
        {
            get {
                return _selectedIndex;
            }
            private set {
                SetProperty(ref _selectedIndex, value);
            }
        }

        public IList<MonthViewModel> Months
        {
            get { return _months; }
            private set { SetProperty(ref _months, value); }
        }

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            private set { SetProperty(ref _selectedDate, value); }
        }

        public string StartLegend
        {
            get { return _startLegend; }
            set { SetProperty(ref _startLegend, value); }
        }

        public DateTime MaxAllowedDate
        {
            get { return _maxAllowedDate; }
            set { SetProperty(ref _maxAllowedDate, value); }
        }

        public string EndLegend
        {
            get { return _endLegend; }
            set { SetProperty(ref _endLegend, value); }
        }

        /// <summary>
        /// The chosen date and its post/delivery date. Setting it selects that range on the grid,
        /// the way MinimumSpan does.
        /// </summary>
        public ContainerDate ContainerDates
        {
            get { return _containerDates; }
            set
            {
                SetProperty(ref _containerDates, value);
                // The HorizonRange constructor throws ArgumentException when End is earlier than
                // Start; by then _containerDates has already been stored and change notification
                // raised.
                MinimumSpan = new HorizonRange(value.Start, value.End);
            }
        }

        /// <summary>
        /// The post date of the selected date. Once a date is selected, the grid range runs from
        /// it to this date.
        /// </summary>
        public DateTime PostDate
        {
            get { return _postDate; }
            set
            {
                SetProperty(ref _postDate, value);
                // A SelectedDate of DateTime.MinValue means nothing has been selected yet, so the
                // post date is only stored and the grid range is left unchanged.
                if (SelectedDate != DateTime.MinValue)
                {
                    SelectedIndexRange = new DateIndexRange(GetIndexForDate(SelectedDate), GetIndexForDate(value), this);
                }
            }
        }

        /// <summary>
        /// The first date on or after <paramref name="from"/> that the date rules allow: not in the
        /// past, not a holiday, not an unavailable weekend day, today or current-month day. Looks
        /// at most one year ahead and returns <paramref name="from"/> if no day is allowed.
        /// </summary>
        public DateTime GetNextAvailableDate(DateTime from, Models.DateInfo info)
        {
            DateTime today = System.DateTimeOffset.Now.ToServerTime().Date;
            IList<DateTime> holidays = info.Holidays ?? new List<DateTime>();
            // The search stops one year after today, inclusive, so a from date later than that
            // skips the loop and comes back unchanged apart from its time being dropped.
            for (DateTime date = from.Date; date <= today.AddYears(1); date = date.AddDays(1))
            {
                if (date < today ||
                    holidays.Contains(date) ||
                    date.DayOfWeek == DayOfWeek.Saturday && info.IsSaturdayAvailable == false ||
                    date.DayOfWeek == DayOfWeek.Sunday && info.IsSundayAvailable == false ||
                    date == today && info.IsTodayAvailable == false ||
                    date.Year == today.Year && date.Month == today.Month && info.IsCurrentMonthAvailable == false)
                {
                    continue;
                }
                return date;
            }
            return from.Date;
        }

        public bool DonNotSkipFirstTwoInAnimation { get; set; }

        public string CustomerCareNumber { get; set; }

        /// <summary>
        /// A new command is built on every get, and executing it changes only SelectedDate, not
        /// SelectedIndexRange; a null parameter throws when Date is read.
        /// </summary>
        public ICommand SelectedDateChanged
        {
            get
            {
                return new MvxCommand<DayViewModel>(dayViewModel => SelectedDate = dayViewModel.Date);
            }
        }

        /// <summary>
        /// IExternalLinkService is resolved from the MvvmCross container only when the command
        /// runs; an empty or null number does nothing, and any other value is passed on with a tel:
        /// prefix.
        /// </summary>
        public ICommand CallCustomerCare
        {
            get
            {
                return (new MvxCommand(delegate
                {
                    if (!string.IsNullOrEmpty(CustomerCareNumber))
                    {
                        Mvx.Resolve<IExternalLinkService>().CallPhoneNumber("tel:" + CustomerCareNumber);
                    }
                }));
            }
        }

        /// <summary>
        /// The month index is the month difference from monthView, plus 12 when the date's year is
        /// later. The day index is the weekday of the date's first plus Day minus 1, which matches
        /// the position in Days because of the leading placeholders. Example: for a date two months
        /// after monthView whose month starts on a Thursday (4), day 10 gives (2, 4 + 10 - 1) = (2,
        /// 13).
        /// </summary>
        public DateIndex GetIndexForDate(DateTime date)
        {
            int monthIndex = (date.Month - monthView.Month) +
                             ((date.Year > monthView.Year) ? 12 : 0);

            // Find out the number of days for the first of the month
            int dayIndex = ((int)(new DateTime(date.Year, date.Month, 1).DayOfWeek) +
                           date.Day - 1);

            return new DateIndex(monthIndex, dayIndex);
        }

        /// <summary>
        /// Works back from GetIndexForDate: a month past 12 wraps once into the next year, and the
        /// day is the slot minus the first's weekday plus 1, so (2, 13) with a Thursday first gives
        /// 13 - 4 + 1 = 10. A placeholder slot gives a day outside the month, and the DateTime
        /// constructor then throws ArgumentOutOfRangeException.
        /// </summary>
        public DateTime GetDateForIndex(DateIndex index)
        {
            int month = monthView.Month + index.MonthIndex;
            int year;

            if (month <= 12)
            {
                year = monthView.Year;
            }
            else
            {
                month -= 12;
                year = monthView.Year + 1;
            }

            int day = index.DayIndex - ((int)(new DateTime(year, month, 1).DayOfWeek) - 1);
            return new DateTime(year, month, day);
        }

        private HorizonRange _minimumDataSpan;
        private HorizonRange _maximumDataSpan;

        private DateIndexRange _selectedIndex;
        private IList<MonthViewModel> _months;
        private DateTime _selectedDate;
        private string _startLegend;
        private string _endLegend;
        private ContainerDate _containerDates;
        private DateTime _postDate;

        private readonly DateTime monthView;

        /// <summary>
        /// One month of the grid; Days holds the placeholders as well as the real days.
        /// </summary>
        public class MonthViewModel : MvxNotifyPropertyChanged
        {
            private int _monthIndex;
            private string _title;
            private IList<DayViewModel> _days;

            public MonthViewModel(int monthIndex, string title, IList<DayViewModel> days)
            {
                MonthIndex = monthIndex;
                Title = title;
                Days = days;
            }

            /// <summary>
            /// Unlike the other properties, MonthIndex raises no change notification when set.
            /// </summary>
            public int MonthIndex
            {
                get { return _monthIndex; }
                private set { _monthIndex = value; }
            }

            public string Title
            {
                get { return _title; }
                private set { SetProperty(ref _title, value); }
            }

            public IList<DayViewModel> Days
            {
                get { return _days; }
                private set { SetProperty(ref _days, value); }
            }
        }

        /// <summary>
        /// One grid cell; setting Date also sets Title to the day number without leading zeros.
        /// </summary>
        public class DayViewModel : MvxNotifyPropertyChanged
        {
            private string _title;
            private bool _enabled = true;
            private bool _isToday = false;
            private bool _SelectableDay = true;
            private DateTime _date;

            /// <summary>
            /// IsToday starts true here, and CalendarViewModel's constructor assigns it right after
            /// creating each day.
            /// </summary>
            public DayViewModel(DateTime date)
            {
                _enabled = true;
                _isToday = true;
                Date = date;
            }

            /// <summary>
            /// Used only through NoneDayModel, so Date stays default(DateTime) and the base Title
            /// stays null.
            /// </summary>
            private DayViewModel()
            {
                _enabled = true;
                _isToday = true;
            }

            // Placeholder type used for empty days.
            internal class NoneDayModel : DayViewModel
            {
                public override string Title
                {
                    get
                    {
                        return "";
                    }
                }

                public override bool Enabled
                {
                    get
                    {
                        return false;
                    }
                }

                public override bool IsToday
                {
                    get
                    {
                        return false;
                    }
                }

                public override bool SelectableDay
                {
                    get { return false; }
                }
                internal NoneDayModel() : base()
                {
                    EventId = counter++;
                }

                /// <summary>
                /// Only another NoneDayModel with the same EventId counts as equal, which in
                /// practice means the same instance.
                /// </summary>
                public override bool Equals(object obj)
                {
                    var other = obj as NoneDayModel;
                    if (other == null)
                        return false;

                    return other.EventId == EventId;
                }

                public override int GetHashCode()
                {
                    return EventId;
                }

                private static int counter = 0;
                private readonly int EventId;
            }

            // Properities using mutable using virtual proper instead of backing property,
            // so that can be overriden by some in-line derived classes like NoneDayModel.

            public virtual string Title
            {
                get { return _title; }
                private set { SetProperty(ref _title, value); }
            }

            public virtual bool Enabled
            {
                get { return _enabled; }
                set { SetProperty(ref _enabled, value); }
            }

            public virtual bool IsToday
            {
                get { return _isToday; }
                set { SetProperty(ref _isToday, value); }
            }

            public virtual bool SelectableDay
            {
                get { return _SelectableDay; }
                set { SetProperty(ref _SelectableDay, value); }
            }

            public DateTime Date
            {
                get { return _date; }
                private set
                {
                    SetProperty(ref _date, value);
                    Title = value.Day.ToString();
                }
            }

            /// <summary>
            /// Compares through the virtual getters, so two days with the same date but different
            /// Enabled, IsToday or SelectableDay state are not equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool ret = false;

                if (obj is DayViewModel)
                {
                    var other = (DayViewModel)obj;

                    ret =
                        Title == other.Title &&
                        Enabled == other.Enabled &&
                        IsToday == other.IsToday &&
                        Date == other.Date &&
                        SelectableDay == other.SelectableDay;
                }

                return ret;
            }

            public override int GetHashCode()
            {
                // Multiplication binds tighter than ^, and bool.GetHashCode is 1 for true and 0
                // for false, so a disabled day hashes to Title's hash alone and an enabled one to
                // Title's hash XOR Date's hash.
                return Title.GetHashCode() ^ Date.GetHashCode() * Enabled.GetHashCode();
            }
        }

        /// <summary>
        /// A plain start and end pair with no ordering check; the order is enforced only when
        /// ContainerDates turns it into a HorizonRange.
        /// </summary>
        public struct ContainerDate
        {
            public ContainerDate(DateTime start, DateTime end)
            {
                Start = start;
                End = end;
            }

            public readonly DateTime Start;
            public readonly DateTime End;
        }

        /// <summary>
        /// A date range that requires End to be on or after Start and throws ArgumentException
        /// otherwise; == compares both ends exactly, time part included.
        /// </summary>
        internal struct HorizonRange
        {
            public HorizonRange(DateTime start, DateTime end)
            {
                Condition.WithExceptionOnFailure<ArgumentException>().Requires(end).IsGreaterOrEqual(start);
                Start = start;
                End = end;
            }

            public readonly DateTime Start;
            public readonly DateTime End;

            public TimeSpan Length
            {
                get { return End - Start; }
            }

            public override int GetHashCode()
            {
                return Start.GetHashCode() ^ End.GetHashCode();
            }

            public static bool operator ==(HorizonRange lhs, HorizonRange rhs)
            {
                return lhs.Start == rhs.Start && lhs.End == rhs.End;
            }

            public static bool operator !=(HorizonRange lhs, HorizonRange rhs)
            {
                return !(lhs == rhs);
            }
        }

        /// <summary>
        /// A grid position that orders by month first and then by slot, so (1, 40) &lt; (2, 0).
        /// </summary>
        public struct DateIndex : IComparable<DateIndex>, IComparable, IEquatable<DateIndex>
        {
            public readonly int MonthIndex;
            public readonly int DayIndex;

            public DateIndex(int monthIndex, int dayIndex)
            {
                MonthIndex = monthIndex;
                DayIndex = dayIndex;
            }

            /// <summary>
            /// as DateIndex? yields null for null or any other type, so those compare unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as DateIndex?;
                return (other != null
                            && other.Value.MonthIndex == this.MonthIndex
                            && other.Value.DayIndex == this.DayIndex);
            }

            bool IEquatable<DateIndex>.Equals(DateIndex other)
            {
                return other == this;
            }

            public override int GetHashCode()
            {
                return MonthIndex ^ DayIndex;
            }

            public static bool operator ==(DateIndex lhs, DateIndex rhs)
            {
                return rhs.MonthIndex == lhs.MonthIndex
                    && rhs.DayIndex == lhs.DayIndex;
            }

            public static bool operator !=(DateIndex lhs, DateIndex rhs)
            {
                return !(lhs == rhs);
            }

            public static bool operator <(DateIndex lhs, DateIndex rhs)
            {
                var lhsMonth = lhs.MonthIndex;
                var rhsMonth = rhs.MonthIndex;
                if (lhsMonth < rhsMonth)
                {
                    return true;
                }
                if (lhsMonth == rhsMonth)
                {
                    return lhs.DayIndex < rhs.DayIndex;
                }
                return false;
            }

            /// <summary>
            /// Defined from == and &lt;, so exactly one of &lt;, == and &gt; holds for any pair.
            /// </summary>
            public static bool operator >(DateIndex lhs, DateIndex rhs)
            {
                return lhs != rhs && !(lhs < rhs);
            }

            public static bool operator >=(DateIndex lhs, DateIndex rhs)
            {
                return !(lhs < rhs);
            }

            public static bool operator <=(DateIndex lhs, DateIndex rhs)
            {
                return !(rhs < lhs);
            }

            /// <summary>
            /// Returns only -1, 0 or 1.
            /// </summary>
            public int CompareTo(DateIndex other)
            {
                if (this == other)
                {
                    return 0;
                }
                bool isOtherFirst = other < this;
                return (isOtherFirst ? 1 : -1);
            }

            /// <summary>
            /// Null or any other type throws ArgumentException instead of being ordered.
            /// </summary>
            int IComparable.CompareTo(object obj)
            {
                if (obj is DateIndex)
                {
                    return CompareTo((DateIndex)obj);
                }
                throw new ArgumentException("This is not DateIndex type");
            }

            public override string ToString()
            {
                return string.Format("{0}-{1}", MonthIndex, DayIndex);
            }
        }

        /// <summary>
        /// An inclusive range of grid positions whose constructor throws ArgumentException when
        /// EndIndex comes before StartIndex. The calendar is held through a weak reference, so the
        /// range does not keep the view model alive, and enumeration ends once it has been
        /// collected.
        /// </summary>
        public struct DateIndexRange : IEquatable<DateIndexRange>, IEnumerable<DateIndex>
        {
            private readonly WeakReference<CalendarViewModel> _calendarVM;
            public readonly DateIndex StartIndex;
            public readonly DateIndex EndIndex;

            public DateIndexRange(DateIndex startIndex, DateIndex endIndex, CalendarViewModel cvm)
            {
                Condition.WithExceptionOnFailure<ArgumentException>().Requires(endIndex).IsGreaterOrEqual(startIndex);

                _calendarVM = new WeakReference<CalendarViewModel>(cvm);
                StartIndex = startIndex;
                EndIndex = endIndex;
            }

            public CalendarViewModel CalendarVM
            {
                get
                {
                    // A default DateIndexRange has no weak reference, so CalendarVM is null and
                    // enumerating it yields nothing.
                    if (_calendarVM == null)
                        return null;
                    else
                        return _calendarVM.Get();
                }

            }

            bool IEquatable<DateIndexRange>.Equals(DateIndexRange other)
            {
                return this == other;
            }

            public override int GetHashCode()
            {
                return StartIndex.GetHashCode() ^ EndIndex.GetHashCode();
            }

            public static bool operator ==(DateIndexRange lhs, DateIndexRange rhs)
            {
                return lhs.StartIndex == rhs.StartIndex && lhs.EndIndex == rhs.EndIndex;
            }

            public static bool operator !=(DateIndexRange lhs, DateIndexRange rhs)
            {
                return !(lhs == rhs);
            }

            public override string ToString()
            {
                return string.Format("{0} - {1}", StartIndex, EndIndex);
            }

            /// <summary>
            /// Both ends count as inside the range.
            /// </summary>
            public bool Contains(DateIndex index)
            {
                return (index <= EndIndex && index >= StartIndex);
            }

            public IEnumerator<DateIndex> GetEnumerator()
            {
                return new DateIndexRangeEnumerator(this);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Starts at the sentinel (-1, -1) before the first MoveNext, then steps through every
            /// slot, placeholders included, and moves to slot 0 of the next month after a month's
            /// last slot. Example: from (0, 40) in a 42-slot month it yields (0, 40), (0, 41), (1,
            /// 0) and so on.
            /// </summary>
            public class DateIndexRangeEnumerator : IEnumerator<DateIndex>
            {
                private DateIndexRange indexRange;
                private static readonly DateIndex noneIndex = new DateIndex(-1, -1);
                private DateIndex currentIndex = noneIndex;

                public DateIndexRangeEnumerator(DateIndexRange indexRange)
                {
                    this.indexRange = indexRange;
                    this.currentIndex = noneIndex;
                }


                public DateIndex Current
                {
                    get { return currentIndex; }
                }

                object System.Collections.IEnumerator.Current
                {
                    get { return Current; }
                }

                public bool MoveNext()
                {
                    // Checking EndIndex before advancing means EndIndex itself is yielded and the
                    // call after it returns false; a range whose start equals its end yields a
                    // single index.
                    if (currentIndex == indexRange.EndIndex || indexRange.CalendarVM == null)
                    {
                        return false;
                    }

                    if (currentIndex == noneIndex)
                    {
                        currentIndex = indexRange.StartIndex;
                    }
                    else if (currentIndex.DayIndex < indexRange.CalendarVM.Months[currentIndex.MonthIndex].Days.Count - 1)
                    {
                        currentIndex = new DateIndex(currentIndex.MonthIndex, currentIndex.DayIndex + 1);
                    }
                    else if (currentIndex.MonthIndex >= indexRange.CalendarVM.Months.Count - 1)
                    {
                        return false;
                    }
                    else
                    {
                        currentIndex = new DateIndex(currentIndex.MonthIndex + 1, 0);
                    }
                    return true;
                }

                public void Reset()
                {
                    currentIndex = noneIndex;
                }

                public void Dispose()
                {
                    // Resetting to a default range makes CalendarVM null, so any later MoveNext
                    // returns false.
                    indexRange = default(DateIndexRange);
                    currentIndex = noneIndex;
                }
            }

        }
    }
}
