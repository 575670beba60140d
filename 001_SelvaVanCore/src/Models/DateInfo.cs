/*
 * Date availability settings, plus a post-date calculation that walks forward from a withdraw
 * date, skipping holidays, unavailable weekend days and an unavailable today.
 */
namespace SelvaVan.Core.Models
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public class DateInfo
    {
        public bool IsImmediateOnly;
        public bool IsTodayAvailable;
        public bool IsSaturdayAvailable;
        public bool IsSundayAvailable;
        public bool IsCurrentMonthAvailable = true;
        public bool IsNextMonthAvailable;
        public bool IsPriorYearAvailable;
        public IList<DateTime> Holidays;
        public int ProcessingDuration;
        public decimal PriorYearRemainingBalance;
        public decimal CurrentYearRemainingBalance;

        public DateTime CalculatePostDate(DateTime withdrawDate, bool SelectionIsBusinessDay = true)
        {
            if (IsImmediateOnly == true)
                return withdrawDate.Date;

            // A non-business-day selection needs one extra counted day; a count of zero or less
            // skips the loop and returns the withdraw date's date part.
            int cpd = ProcessingDuration + ((SelectionIsBusinessDay == true) ? 0 : 1);

            // Holidays are compared by date only, and null Holidays means there are none.
            IEnumerable<DateTime> holidays = Holidays?.Select(h => h.Date) ?? new List<DateTime>();

            int counter = 0;
            int i = 0;
            DateTime postDate = withdrawDate.Date;

            // Day i=0 is the withdraw date itself; e.g. duration 2, Friday withdraw, weekends off,
            // no holidays: Friday counts 1, Saturday and Sunday are skipped, Monday counts 2, so
            // Monday is returned.
            while (counter < cpd)
            {
                postDate = withdrawDate.Date.AddDays(i);
                postDate = postDate.Date;

                if (holidays.Contains(postDate) || 
                    postDate.DayOfWeek == DayOfWeek.Saturday && IsSaturdayAvailable == false ||
                    postDate.DayOfWeek == DayOfWeek.Sunday && IsSundayAvailable == false ||
                    postDate == DateTime.Today && IsTodayAvailable == false)
                {
                    //does not count
                }
                else
                {
                    counter++;
                }

                i++;
            }

            return postDate.Date;
        }
    }
}
