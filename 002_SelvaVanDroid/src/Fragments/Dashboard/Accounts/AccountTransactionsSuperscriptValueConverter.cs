/*
 * Uses the same span setup as the account info converter, but raises and shrinks the first
 * character and the last three characters instead of only the last one. Sizing of the whole
 * string, the closed-placeholder exception and the shared, Offset-driven spans work the same way.
 */
using SelvaVan.Core.Constants;

using System;
using System.Globalization;

using Android.Text;
using Android.Text.Style;

using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public sealed class AccountTransactionsSuperscriptValueConverter : MvxValueConverter<string>
    {
        private float _offset = 1f;

        public float Offset
        {
            get { return _offset; }
            set
            {
                // Example: Offset 0.5 gives superscript scale 0.5, a proportion of 0.7 for the
                // raised characters and 0.85 for the whole text.
                _offset = value;
                if( _superscriptSpan != null )
                {
                    _superscriptSpan.Scale = 1f - value;
                }

                if( _sizeSpan != null )
                {
                    _sizeSpan.Proportion = 0.4f + value * 0.6f;
                }

                if( _fullSizeSpan != null )
                {
                    _fullSizeSpan.Proportion = 1f - value * 0.3f;
                }
            }
        }

        private DynamicSuperscriptSpan _superscriptSpan;
        private DynamicRelativeSizeSpan _sizeSpan;
        private DynamicRelativeSizeSpan _fullSizeSpan;

        protected override object Convert( string value, Type targetType, object parameter, CultureInfo culture )
        {
            SpannableStringBuilder sb = new SpannableStringBuilder(value);

            // Spans are made only on the first conversion, from the Offset current then; later
            // changes go through the setter.
            if( _superscriptSpan == null )
            {
                _superscriptSpan = new DynamicSuperscriptSpan( 1f - Offset );
            }

            if( _sizeSpan == null )
            {
                _sizeSpan = new DynamicRelativeSizeSpan( 0.4f + Offset * 0.6f );
            }

            if( _fullSizeSpan == null )
            {
                _fullSizeSpan = new DynamicRelativeSizeSpan( 1f - Offset * 0.3f );
            }

            sb.SetSpan( CharacterStyle.Wrap(_fullSizeSpan), 0, value.Length, SpanTypes.ExclusiveExclusive);

            if( value.Equals(AccountStrings.ClosedPlaceholder) )
            {
                return sb;
            }

            // Example: for a ten-character value, the raised spans cover index 0 and indexes 7 to
            // 9. Wrap is needed because the same two spans mark two separate regions.
            sb.SetSpan( CharacterStyle.Wrap(_superscriptSpan), 0, 1, SpanTypes.ExclusiveExclusive);
            sb.SetSpan( CharacterStyle.Wrap(_sizeSpan), 0, 1, SpanTypes.ExclusiveExclusive);

            sb.SetSpan( CharacterStyle.Wrap(_superscriptSpan), value.Length - 3, value.Length, SpanTypes.ExclusiveExclusive);
            sb.SetSpan( CharacterStyle.Wrap(_sizeSpan), value.Length - 3, value.Length, SpanTypes.ExclusiveExclusive);

            return sb;
        }
    }
}
