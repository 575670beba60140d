/*
 * Maps true to Visible and false to Invisible. Invisible hides the view but keeps its layout space
 * instead of collapsing it the way Gone would.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
	public class SoftVisibilityValueConverter : MvxValueConverter<bool, ViewStates>
	{
		protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!value)
			{
				return ViewStates.Invisible;
			}

			return ViewStates.Visible;
		}
	}
}
