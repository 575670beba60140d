/*
 * Multiplies by 100 and truncates toward zero, with no clamping. For example, 0.755 gives 75.5,
 * which becomes 75.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
    public class NormalizeProgressValueConverter : MvxValueConverter<double, int>
    {

        protected override int Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int) (value * 100);
        }

    }
}
