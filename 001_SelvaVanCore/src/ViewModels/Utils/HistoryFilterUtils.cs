/*
 * Static helpers that turn history-filter text into dates, decimals and ranges, and check that
 * each from/to pair is in order. The parsers never throw on bad input. Unparseable amounts become
 * zero, unparseable dates become today and unparseable check numbers take a default, so the
 * validators compare these fallbacks instead of rejecting the text. The date-range builders fill
 * blank ends from today, write them in invariant short-date form and read them back through the
 * same parser.
 */
using System;
using System.Globalization;
using SelvaVan.Core.Models;
using Range = SelvaVan.Core.Models.Range;

namespace SelvaVan.Core.ViewModels.Utils
{
    public static class HistoryFilterUtils
    {
        public enum FormatType
        {
            SORTABLE_DATE_PATTERN,
            SHORT_DATE_PATTERN
        };

        /// <summary>
        /// Days of history asked for when no range is chosen, the same default as GetDateRangeOrDefault.
        /// </summary>
        public const int NumberOfDaysInPast = 90;

        public static string GetTodaysDate(string datePattern)
        {
            return DateTime.Today.ToString(datePattern);
        }

        /// <summary>
        /// Subtracts whole days, keeping the time of day; for example, 30 days before today at
        /// midnight is also at midnight.
        /// </summary>
        public static DateTime Get30DaysAgoDate(DateTime fromDate)
        {
            return fromDate.Subtract(TimeSpan.FromDays(30));
        }

        public static DateTime Get60DaysAgoDate(DateTime fromDate)
        {
            return fromDate.Subtract(TimeSpan.FromDays(60));
        }

        public static DateTime Get90DaysAgoDate(DateTime fromDate)
        {
            return fromDate.Subtract(TimeSpan.FromDays(90));
        }

        public static DateTime GetDaysAgoFromDate(DateTime fromDate, int daysAgo)
        {
            return fromDate.Subtract(TimeSpan.FromDays(daysAgo));
        }

        /// <summary>
        /// Removes every "$" and "," before parsing with the current culture, so "$1,234.50"
        /// becomes 1234.50. Null, blank or unparseable text gives zero.
        /// </summary>
        public static decimal FormatStringAsDecimal(string maybeDecimal)
        {
            string numberString;
            if (!string.IsNullOrWhiteSpace(maybeDecimal) && (maybeDecimal.Contains("$") || maybeDecimal.Contains(",")))
            {
                numberString = maybeDecimal.Replace("$", "").Replace(",", "");
            }
            else
            {
                numberString = maybeDecimal;
            }
            decimal result;
            if (!decimal.TryParse(numberString, out result))
            {
                return decimal.Zero;
            }
            return result;
        }

        public static string FormatDateTimeToString(DateTime? dateTime, FormatType formatType)
        {
            switch (formatType)
            {
                case FormatType.SORTABLE_DATE_PATTERN:
                    if (!dateTime.HasValue)
                    {
                        return null;
                    }
                    // SortableDateTimePattern is the same fixed year-month-day-time layout in
                    // every culture. A null date gives null, and an unknown enum value falls
                    // through to the exception.
                    return dateTime.GetValueOrDefault().ToString(CultureInfo.CurrentCulture.DateTimeFormat.SortableDateTimePattern);
                case FormatType.SHORT_DATE_PATTERN:
                    if (!dateTime.HasValue)
                    {
                        return null;
                    }
                    return dateTime.GetValueOrDefault().ToString("d", CultureInfo.InvariantCulture);
            }
            throw new ArgumentException("Invalid FormatType");
        }

        public static DateTime FormatStringToDateTime(string stringDate)
        {
            // These formats accept months and days of one or two digits. Text that fails to parse,
            // including null, silently becomes today.
            string[] parseFormats = new String[]
            {
                "M/d/yyyy",
                "M/dd/yyyy",
                "MM/dd/yyyy",
                "MM/d/yyyy"
            };
            DateTime dateTime;
            if (!DateTime.TryParseExact(stringDate, parseFormats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime))
            {
                return DateTime.Today;
            }
            return dateTime;
        }

        /// <summary>
        /// Blank input gives "$" and empty raw text. Input without a leading "$" gets one prefixed
        /// and is kept as the raw text. Input that already starts with "$" is kept as is, and the
        /// raw text is that value with leading hyphens trimmed.
        /// </summary>
        public static void BuildProcessedAmountValues(string value, out string formattedText, out string rawNumberText)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                formattedText = "$";
                rawNumberText = "";
                return;
            }
            if (!value.StartsWith("$", StringComparison.CurrentCulture))
            {
                formattedText = "$" + value;
                rawNumberText = value;
                return;
            }
            formattedText = value;
            rawNumberText = value.TrimStart(new char[]
            {
                '-'
            });
        }

        public static bool IsAmountRangeValid(string amountFromText, string amountToText)
        {
            decimal amountFrom = HistoryFilterUtils.FormatStringAsDecimal(amountFromText);
            decimal amountTo = HistoryFilterUtils.FormatStringAsDecimal(amountToText);
            // Two zeros count as valid, and so do blank or unparseable text on both sides.
            // Otherwise the order must hold, so "$5" to "$3" fails and "3" to "3" passes.
            return (amountFrom == decimal.Zero && amountTo == decimal.Zero) || amountFrom <= amountTo;
        }

        public static DateRange GetDateRangeOrDefault(DateRange incomingDateRange, int dayRangeDefault = 90)
        {
            DateRange date = incomingDateRange;
            if (incomingDateRange == null)
            {
                // A null range becomes the last dayRangeDefault days ending today; for example,
                // the default of 90 gives a 91-day span including both ends.
                date = new DateRange(HistoryFilterUtils.GetDaysAgoFromDate(DateTime.Today, dayRangeDefault), DateTime.Today);
            }
            return date;
        }

        public static DateRange GetDateRangeOrDefault(string fromDate, string toDate, int dayRangeDefault = 90)
        {
            if (string.IsNullOrWhiteSpace(fromDate))
            {
                var incomingDateRange = HistoryFilterUtils.GetDaysAgoFromDate(DateTime.Today, dayRangeDefault);
                // "d" here uses the invariant culture, which writes MM/dd/yyyy, so the string
                // round-trips through FormatStringToDateTime.
                fromDate = incomingDateRange.ToString("d", CultureInfo.InvariantCulture);
            }
            
            if (string.IsNullOrWhiteSpace(toDate))
            {
                toDate = DateTime.Today.ToString("d", CultureInfo.InvariantCulture);
            }
            
            // The range passed here is never null, so the inner call's default never applies. Text
            // that fails to parse has already become today.
            return HistoryFilterUtils.GetDateRangeOrDefault(new DateRange(HistoryFilterUtils.FormatStringToDateTime(fromDate), HistoryFilterUtils.FormatStringToDateTime(toDate)), 90);
        }

        public static bool IsDateRangeValid(string dateFromText, string dateToText)
        {
            if (string.IsNullOrWhiteSpace(dateFromText) || string.IsNullOrWhiteSpace(dateToText))
            {
                return false;
            }
            // Text that cannot be parsed becomes today, so garbage in the from field paired with
            // an earlier valid to date gives false.
            DateTime? from = new DateTime?(HistoryFilterUtils.FormatStringToDateTime(dateFromText));
            DateTime? to = new DateTime?(HistoryFilterUtils.FormatStringToDateTime(dateToText));
            return HistoryFilterUtils.IsDateRangeValid(from, to);
        }

        public static bool IsDateRangeValid(DateTime? from, DateTime? to)
        {
            if (from != null && to != null)
            {
                // Equal dates are valid. A null on either side makes the range invalid.
                return DateTime.Compare(from.Value, to.Value) <= 0;
            }
            return false;
        }

        public static bool IsCheckNumberRangeValid(string checkNumFromText, string checkNumToText)
        {
            // Both blank means no check filter and is valid, while exactly one blank side is
            // invalid. The final comparison is strict, so "100" to "100" fails but "0" to "0"
            // passes.
            if (string.IsNullOrWhiteSpace(checkNumFromText) && string.IsNullOrWhiteSpace(checkNumToText))
            {
                return true;
            }
            if (string.IsNullOrWhiteSpace(checkNumFromText) || string.IsNullOrWhiteSpace(checkNumToText))
            {
                return false;
            }
            decimal checkNumFrom = HistoryFilterUtils.FormatStringAsDecimal(checkNumFromText);
            decimal checkNumTo = HistoryFilterUtils.FormatStringAsDecimal(checkNumToText);
            return checkNumFrom < checkNumTo || (checkNumFrom == decimal.Zero && checkNumTo == decimal.Zero);
        }

        public static Range GetCheckRangeOrDefault(string checkNumberFromText, string checkNumberToText, int defaultNum = 0)
        {
            // Each end falls back to defaultNum when its text is blank or not an integer, so "abc"
            // and "250" give 0 to 250. The order of the two ends is not checked.
            int checkNumberFrom = defaultNum;
            int checkNumberTo = defaultNum;
            int parsedFrom;
            if (!string.IsNullOrWhiteSpace(checkNumberFromText) && int.TryParse(checkNumberFromText, out parsedFrom))
            {
                checkNumberFrom = parsedFrom;
            }
            int parsedTo;
            if (!string.IsNullOrWhiteSpace(checkNumberToText) && int.TryParse(checkNumberToText, out parsedTo))
            {
                checkNumberTo = parsedTo;
            }
            return new Range(checkNumberFrom, checkNumberTo);
        }
    }
}
