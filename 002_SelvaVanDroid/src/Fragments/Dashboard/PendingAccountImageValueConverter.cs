/*
 * Maps the pending-account flag to an icon name string, not a resource id. True gives the alert
 * icon and false the plus icon.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    public class PendingAccountImageValueConverter : MvxValueConverter<bool>
    {
        protected override object Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value
                ? "icn_alert"
                : "icn_plus";
        }
    }
}
