/*
 * EditText registered under its own Java name so layouts can reference it. It only forwards every
 * constructor to AppCompatEditText, including the handle constructor the runtime uses to wrap an
 * existing Java object.
 */
using Android.Util;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.FontEditText")]
    public class FontEditText : AppCompatEditText 
    {
        public FontEditText(System.IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
		public FontEditText(Context context) : base(context) {}
		public FontEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FontEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}
