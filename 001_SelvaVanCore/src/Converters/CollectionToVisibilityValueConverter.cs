/*
 * Binding converter that gives true when an ICollection has at least one element and false when it
 * is empty; non-collections and null pass through untouched.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Collections;
using System.Globalization;

namespace SelvaVan.Core.Converters
{
    public class CollectionToVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ICollection))
                return value;

            return (((ICollection)value).Count > 0);
        }
    }
}
