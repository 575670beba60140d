/*
 * Three MvvmCross converters map a bool to a float. The first two return 1.0 for true and dim
 * false to 0.4 or 0.5. The inverted one does the reverse: 1.0 for false and 0.4 for true.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace SelvaVan.Droid
{
	public class AvailableAlphaValueConverter : MvxValueConverter<bool, float>
	{
		protected override float Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!value)
			{
				return 0.4f;
			}

			return 1.0f;
		}
	}

	public class TransferAvailableAlphaValueConverter : MvxValueConverter<bool, float>
	{
		protected override float Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!value)
			{
				return 0.5f;
			}

			return 1.0f;
		}
	}

	public class InvertedAvailableAlphaValueConverter : MvxValueConverter<bool, float>
	{
		protected override float Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!value)
			{
				return 1.0f;
			}

			return 0.4f;
		}
	}
}
