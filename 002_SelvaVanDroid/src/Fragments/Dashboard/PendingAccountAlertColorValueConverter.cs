/*
 * Binding converter that turns a pending-account flag into a tint. True yields the orange color
 * resource and false the blue one, each wrapped as a single-color ColorStateList.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V4.Content;
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    public class PendingAccountAlertColorValueConverter : MvxValueConverter<bool, ColorStateList>
    {
        /// <summary>
        /// Static, so each list is built once per process on first use and shared by every
        /// converter instance.
        /// </summary>
        private static ColorStateList _orange;
        private static ColorStateList _blue;

        protected override ColorStateList Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value
                ? orange
                : blue;
        }

        private ColorStateList orange
        {
            get
            {
                if (_orange == null)
                {
                    // Application.Context lives as long as the process, so the static cache holds
                    // no reference to any activity.
                    _orange = ColorStateList.ValueOf(
                        new Color(ContextCompat.GetColor(Application.Context, Resource.Color.aldevoOrange)));
                }

                return _orange;
            }
        }

        private ColorStateList blue
        {
            get
            {
                if (_blue == null)
                {
                    _blue = ColorStateList.ValueOf(
                        new Color(ContextCompat.GetColor(Application.Context, Resource.Color.aldevoBlue)));
                }

                return _blue;
            }
        }
    }
}
