using System;
using System.Collections;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid.Converters
{
    /// <summary>
    /// Registered by name as "HelpSections": turns the help landing's sections into its
    /// LoadingFinished flag, true once there is at least one section to show. Null (not loaded
    /// yet) or an empty list gives false.
    /// </summary>
    public class HelpSectionsValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var sections = value as ICollection;
            return sections != null && sections.Count > 0;
        }
    }
}
