/*
 * Date helpers for display text and parsing. TryHardParse shortens text from the end with
 * StringExtensions.Pop until DateTime.TryParse accepts it. The display methods share DaySuffix for
 * ordinal endings, and ToSectionHeader labels table section groups by how far the date is from the
 * device's current day.
 */
using System;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.Extensions
{
	public static class DateTimeExtensions
    {

		/* 
		 * Tries to parse a DateTime from a string. Drops characters from the end
		 * until what is left can be parsed.
		 */ 
		public static bool TryHardParse(string maybeDate, out DateTime result) 
		{
			// Each failed parse drops one trailing character, so trailing junk after a valid date
			// is tolerated; once one character is left and it still fails, the result is false and
			// result holds DateTime.MinValue from TryParse.
			while (!DateTime.TryParse(maybeDate, out result)) 
			{
				if (maybeDate.Length <= 1) return false;
				maybeDate = maybeDate.Pop();
			}

			return true;
		}

		public static string ToSimpleDateString(this DateTime date)
		{
			var localDate = date.Date;
			return localDate.ToString("dd") + DaySuffix(date) + " " + localDate.ToString("MMM dd, yyyy");
		}

		public static string ToSectionHeader(this DateTime date)
		{
			var today = DateTime.Today;
			var localDate = date.Date;

			// Only date parts are compared, against DateTime.Today on the device clock; other
			// dates in the current year leave the year out.
			if (localDate == today)
				return StringServices.LocalizedString( "Table_SectionHeader_DateGroup_Today" );
			if (localDate == today.AddDays(-1))
				return StringServices.LocalizedString( "Table_SectionHeader_DateGroup_Yesterday" );
			if (localDate.Year == today.Year)
				return localDate.ToString("MMMM dd") + DaySuffix(date);
			else
				return localDate.ToString("MMMM dd") + DaySuffix(date) + ", " + localDate.ToString("yyyy");
		}

		public static string DaySuffix(this DateTime date)
		{
			// The ending comes from the last digit, and 11, 12 and 13 are forced to "th": day 22
			// gives 2 and "nd", day 12 gives "th", and day 30 gives 0 and "th".
			switch (date.Day % 10) 
			{
				case 1: return date.Day == 11 ? "th" : "st";
				case 2: return date.Day == 12 ? "th" : "nd";
				case 3: return date.Day == 13 ? "th" : "rd";
				default: return "th";
			}
		}

		public static string DayAndSuffix(this DateTime date)
		{
			return date.Day + date.DaySuffix();
		}

		public static DateTime FirstOfTheMonth(this DateTime dateTime)
		{
			return new DateTime(dateTime.Year, dateTime.Month, 1);
		}

        public static DateTime FirstOfTheMonth(this DateTimeOffset dateTimeOffset)
        {
            // Takes the year and month in the value's own offset and returns a DateTime that
            // carries no offset.
            return new DateTime(dateTimeOffset.Year, dateTimeOffset.Month, 1);
        }

		public static DateTimeOffset ToServerTime(this DateTimeOffset dateTimeOffset) 
		{
			// GetUtcOffset gives the zone's offset at this instant, so daylight saving is
			// followed; ToOffset keeps the same instant and changes only the offset.
			var offset = Constants.TimeZones.ChicagoTimeZone.GetUtcOffset(dateTimeOffset);
			return dateTimeOffset.ToOffset(offset);
		}

		/// <summary>
		/// Short US date, e.g. "1/5/2024"; an empty string when there is no date.
		/// </summary>
		public static string ConvertedDateToShortDate(this DateTime? date)
		{
			return date.HasValue ? date.Value.ToString("d", Constants.Culture.USEnglish) : string.Empty;
		}
    }
}
