/*
 * Turns a header string into styled text: the first character and the last three characters are
 * raised as superscripts at 40% size, while the loading text is left unstyled.
 */
using System;
using Android.Text;
using Android.Text.Style;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public sealed class SuperscriptHeaderValueConverter
        : MvxValueConverter<string>
    {
        protected override object Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SpannableStringBuilder spannable = new SpannableStringBuilder(value);

            // The loading placeholder comes back as plain text with no spans.
            if (value == "Loading...")
            {
                return spannable;
            }

            // For "1234.56", the first character "1" and the last three ".56" are shrunk and
            // raised, and "234" stays at full size.
            var subscriptSpan = new SuperscriptSpan();
            spannable.SetSpan(subscriptSpan, 0, 1, SpanTypes.ExclusiveExclusive);
            spannable.SetSpan(new RelativeSizeSpan(0.40f), 0, 1, SpanTypes.ExclusiveExclusive);

            subscriptSpan = new SuperscriptSpan();
            spannable.SetSpan(subscriptSpan, value.Length - 3, value.Length, SpanTypes.ExclusiveExclusive);
            spannable.SetSpan(new RelativeSizeSpan(0.40f), value.Length - 3, value.Length, SpanTypes.ExclusiveExclusive);

            return spannable;
        }
    }
}
