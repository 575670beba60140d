/*
 * A WebView with JavaScript enabled whose page is driven by one string property: assigning a
 * non-empty URL stores it and loads it, while null or empty is ignored.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.AldevoWebView")]
    public class AldevoWebView : WebView
    {
        public AldevoWebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Scrollbars are drawn over the content at the view's edge instead of taking space
            // inside its padding.
            ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
            Settings.JavaScriptEnabled = true;
        }

        private string _UrlString;

        public string UrlString
        {
            get
            {
                return _UrlString;
            }
            set
            {
                // Null or empty leaves both the stored URL and the shown page unchanged; any other
                // value is loaded, even when it equals the current one.
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }

                _UrlString = value;
                LoadUrl(value);
            }
        }
    }
}
