/*
 * Binding converter that turns an account value into styled text. The whole string is resized, and
 * unless the value is the closed placeholder, its last character is also raised and resized. The
 * three spans are created once per converter and shared by every string it converts, so setting
 * Offset retunes all of them.
 */
using System;
using System.Globalization;

using Android.Text;
using Android.Text.Style;

using MvvmCross.Platform.Converters;
using SelvaVan.Core.Constants;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public sealed class AccountInfoSuperscriptValueConverter : MvxValueConverter<string>
    {
        private float _offset = 1f;

        public float Offset
        {
            get { return _offset; }
            set
            {
                // At Offset 1 (the default) the superscript scale is 0, the last character's
                // proportion is 1.0 and the whole text's is 0.7. At Offset 0 these become 1, 0.4
                // and 1.0.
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
            // changes reach them through the setter.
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

            // CharacterStyle.Wrap gives each SetSpan its own wrapper, because one span object can
            // mark only one region of a Spanned. The wrapper still draws with the shared instance,
            // so later Offset changes show on redraw.
            sb.SetSpan( CharacterStyle.Wrap(_fullSizeSpan), 0, value.Length, SpanTypes.ExclusiveExclusive);

            // The closed placeholder gets only the overall size, with no raised character.
            if( value.Equals(AccountStrings.ClosedPlaceholder) )
            {
                return sb;
            }

            sb.SetSpan( CharacterStyle.Wrap(_superscriptSpan), value.Length - 1, value.Length, SpanTypes.ExclusiveExclusive);
            sb.SetSpan( CharacterStyle.Wrap(_sizeSpan), value.Length - 1, value.Length, SpanTypes.ExclusiveExclusive);

            return sb;
        }
    }
}
