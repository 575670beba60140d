/*
 * Turns a string of HTML into a styled ISpanned through the IHtmlTextCache that is resolved from
 * the MvvmCross container on every access. Null is treated as an empty string.
 */
using System;
using System.Globalization;
using Android.Text;
using SelvaVan.Droid.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
	public class HtmlTextValueConverter : MvxValueConverter<string, ISpanned>
	{
		private IHtmlTextCache Cache => Mvx.Resolve<IHtmlTextCache>();

		protected override ISpanned Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return Cache.FromHtml(value ?? string.Empty);
		}
	}
}
