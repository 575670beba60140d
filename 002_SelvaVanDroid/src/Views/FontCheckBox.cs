/*
 * Registers a checkbox under a fixed Java name so that layouts can inflate it; the shorter
 * constructors fall through to the three-argument one, supplying the platform checkbox style as
 * the default.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.FontCheckBox")]
    public class FontCheckBox: AppCompatCheckBox
    {
        public FontCheckBox (Context context) : this(context, null) { }

        public FontCheckBox(Context context, IAttributeSet attrs): this(context, attrs, Android.Resource.Attribute.CheckboxStyle) { }

        public FontCheckBox(Context context, IAttributeSet attrs, int defStyle): base(context, attrs, defStyle)
        {  }
    }
}
