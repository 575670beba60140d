namespace SelvaVan.Core.Constants
{
    /// <summary>
    /// Date formats used for history dates, covering every mix of one- and two-digit month and day.
    /// </summary>
    public static class HistoryDatePatterns
    {
        //Double Digit Month & Day & Four-digit Year
        public const string DoubleDigitMonthDoubleDigitDayFourDigitYear = "MM/dd/yyyy";

        //Double Digit Month & Single-digit Day & Four-digit Year
        public const string DoubleDigitMonthSingleDigitDayFourDigitYear = "MM/d/yyyy";

        //Single-digit Month & Double Digit Day & Four-digit Year
        public const string SingleDigitMonthDoubleDigitDayFourDigitYear = "M/dd/yyyy";

        //Single-digit Month & Day & Four-digit Year
        public const string SingleDigitMonthSingleDigitDayFourDigitYear = "M/d/yyyy";
    }
}
