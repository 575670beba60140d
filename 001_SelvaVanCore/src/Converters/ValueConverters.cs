/*
 * Two opposite string-to-bool converters: one reports whether a string is null or empty, the other
 * the reverse. Whitespace-only strings count as non-empty here, unlike in
 * StringVisibilityConverter.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Core.Converters
{
    public class IsNullOrEmptyValueConverter : MvxValueConverter<string, bool> {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value);
        }
    }

    public class IsNotNullOrEmptyValueConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value) == false;
        }
    }
}
