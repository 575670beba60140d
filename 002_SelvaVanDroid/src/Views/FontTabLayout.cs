/*
 * TabLayout registered under its own Java name, forwarding its three constructors unchanged.
 */
using Android.Util;
using Android.Views;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.Design.Widget;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.FontTabLayout")]
	public class FontTabLayout : TabLayout 
    {
		public FontTabLayout(Context context) : base(context) { }
        public FontTabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FontTabLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}
