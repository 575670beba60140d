/*
 * Binding converter that turns any ICollection into its element count; values that are not
 * collections, including null, pass through unchanged.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Collections;
using System.Globalization;

namespace SelvaVan.Core.Converters
{
    public class CollectionToCountValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ICollection))
                return value;

            return ((ICollection)value).Count;
        }
    }
}
