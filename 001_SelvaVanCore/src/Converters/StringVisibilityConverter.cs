/*
 * Yields true only for a string with at least one non-whitespace character; null, non-strings and
 * blank strings give false.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Core.Converters
{
    public class StringVisibilityConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value as string) == false;
        }
    }
}
