/*
 * Text converters and spans for bound labels. DateTextSizeValueConverter enlarges a string's last
 * ten characters. FirstTenValueConverter keeps only its first ten characters. The two span classes
 * each hold a factor that can be changed after construction: one raises the text by part of the
 * font ascent, and the other multiplies the text size.
 */
using System;
using System.Globalization;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
    /// <summary>
    /// Enlarges the last ten characters of the text
    /// </summary>
    public sealed class DateTextSizeValueConverter : MvxValueConverter<string, ISpanned>
    {
        protected override ISpanned Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            SpannableStringBuilder ss = new SpannableStringBuilder(value);
            // Needs at least ten characters, otherwise the start index is negative. For a
            // 15-character string the span covers indices 5 to 15. ExclusiveExclusive stops text
            // inserted at either edge from joining the span.
            ss.SetSpan(new RelativeSizeSpan(1.3f), value.Length - 10, value.Length, SpanTypes.ExclusiveExclusive);

            return ss;
        }
    }

	public class DynamicSuperscriptSpan : SuperscriptSpan
	{
		private float _scale;

		public DynamicSuperscriptSpan(float scale)
		{
			_scale = scale;
		}

		public float Scale
		{
			get
			{
				return _scale;
			}
			set
			{
				_scale = value;
			}
		}

		public override void UpdateDrawState(TextPaint tp)
		{
			// Ascent is negative, so the shift moves text up. With ascent -20 and Scale 1 the
			// shift is -10 px. The measure pass applies the same shift so that layout matches
			// drawing.
			tp.BaselineShift += (int)(Scale * (tp.Ascent() / 2));
		}

		public override void UpdateMeasureState(TextPaint tp)
		{
			tp.BaselineShift += (int)(Scale * (tp.Ascent() / 2));
		}
	}

	public class DynamicRelativeSizeSpan : MetricAffectingSpan
	{
		private float _proportion;

		public DynamicRelativeSizeSpan(float proportion)
		{
			_proportion = proportion;
		}

		public float Proportion
		{
			get
			{
				return _proportion;
			}
			set
			{
				_proportion = value;
			}
		}

		public override void UpdateDrawState(TextPaint ds)
		{
			// Scales whatever size the paint already has, for example 14 × 1.5 = 21. The measure
			// pass repeats this so line metrics agree with the drawn size.
			ds.TextSize = Proportion * ds.TextSize;
		}

		public override void UpdateMeasureState(TextPaint ds)
		{
			ds.TextSize = Proportion * ds.TextSize;
		}
	}

	public class FirstTenValueConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			// A string of exactly ten characters is returned whole through Substring. Shorter
			// strings are returned unchanged.
			if (value.Length >= 10)
			{
				return value.Substring(0, 10);
			}

			return value;
		}
	}
}
