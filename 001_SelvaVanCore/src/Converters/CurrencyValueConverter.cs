/*
 * Converts decimals to dollar text for bindings and back. Convert puts "$" in front of the
 * decimal's default ToString text. ConvertBack removes one "$", treats blank text or a bare "$" as
 * zero, and lets decimal.Parse throw on text that is still not a number.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using SelvaVan;

namespace SelvaVan.Core.Converters
{
    public class CurrencyValueConverter : MvxValueConverter<decimal, string>
    {
        private const String CURRENCY = "$";

        protected override string Convert(decimal value, Type targetType, object parameter, CultureInfo culture)
        {
            // Zero is written out so it shows two decimals; other values keep the scale the
            // decimal carries, so 2.5m gives "$2.5".
            if (value==decimal.Zero)
                return "$0.00";

            return value.ToString().Insert(0,CURRENCY);
        }

        protected override decimal ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(value) || value == "$")
                return new decimal(0);

            if (value.Contains("$"))
            {
                int startOfDollarSign=value.IndexOf('$');
                return decimal.Parse(value.Remove(startOfDollarSign,1));
            }

            return decimal.Parse(value);
        }
    }
}
