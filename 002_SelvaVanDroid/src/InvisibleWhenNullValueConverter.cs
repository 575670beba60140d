using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
	/// <summary>
	/// Registered by name as "InvisibleWhenNull": a null value makes the view Invisible while still
	/// keeping its space, any other value shows it.
	/// </summary>
	public class InvisibleWhenNullValueConverter : MvxValueConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return ViewStates.Invisible;
			}

			return ViewStates.Visible;
		}
	}
}
