/*
 * Inverts a bool in both binding directions, so a view can bind to the opposite of a view-model
 * flag.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Core.Converters
{
    public class LogicalNotConverter : MvxValueConverter<bool>
    {
        protected override object Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == false;
        }

        protected override bool TypedConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the view sends null or a non-bool.
            return (bool)value == false;
        }
    }
}
