/*
 * Turns a formatted amount string into a spannable in which the first "$" and the last three
 * characters are raised and drawn at 40% size. Example: for "$1,234.56" the "$" at index 0 and
 * ".56" at indices 6 to 9 are styled. The value must contain a "$" and have at least three
 * characters.
 */
using Android.Text;
using Android.Text.Style;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace SelvaVan.Droid.ValueConverters
{
    /// <summary>
    /// Transaction Detail Superscript Value Converter. formats the Transaction amount for superscript view.
    /// </summary>
    public sealed class TransactionDetailsSuperscriptValueConverter : MvxValueConverter<string>
    {
        #region IMvxValueConverter implementation

        protected override object Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // A culture-sensitive search; the index found here bounds a one-character span.
            var dollarPosition = value.IndexOf("$", StringComparison.CurrentCulture);

            var builder = new SpannableStringBuilder(value);
            builder.SetSpan(new SuperscriptSpan(), dollarPosition, dollarPosition + 1, SpanTypes.ExclusiveExclusive);
            builder.SetSpan(new RelativeSizeSpan(.4f), dollarPosition, dollarPosition + 1, SpanTypes.ExclusiveExclusive);

            // The last three characters are styled whatever they are; for a two-decimal amount
            // these are the point and the cents.
            builder.SetSpan(new SuperscriptSpan(), value.Length - 3, value.Length, SpanTypes.ExclusiveExclusive);
            builder.SetSpan(new RelativeSizeSpan(.4f), value.Length - 3, value.Length, SpanTypes.ExclusiveExclusive);

            return builder;
        }

        #endregion
    }
}
