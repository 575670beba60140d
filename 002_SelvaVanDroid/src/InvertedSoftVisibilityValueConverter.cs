/*
 * Maps true to Invisible and false to Visible. Invisible keeps the view's layout space, so
 * neighbouring views do not shift.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
	public class InvertedSoftVisibilityValueConverter : MvxValueConverter<bool, ViewStates>
	{
		protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!value)
			{
				return ViewStates.Visible;
			}

			return ViewStates.Invisible;
		}
	}
}
