/*
 * Binds an Image value to a tint. Alert gets the orange core color, and every other value,
 * including any unknown one, gets the blue canvas color. Each ColorStateList is built on first use
 * from the application context and kept in a static field, so all converter instances share the
 * two objects.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V4.Content;
using SelvaVan.Core.ViewModels;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid
{
    public class AlertColorValueConverter : MvxValueConverter<Image, ColorStateList>
    {
        private static ColorStateList _orange;
        private static ColorStateList _blue;

        protected override ColorStateList Convert(Image value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == Image.Alert)
            {
                return orange;
            }

            return blue;
        }

        private ColorStateList orange
        {
            get
            {
                if (_orange == null)
                {
                    // The color resource int is wrapped in a Color and turned into a single-color
                    // state list that applies in every view state.
                    _orange = ColorStateList.ValueOf(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.core_orange)));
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
                    _blue = ColorStateList.ValueOf(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.canvas_blue)));
                }
                return _blue;
            }
        }
    }
}
