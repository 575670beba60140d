/*
 * Text view that, when the htmlEnabled attribute is true in XML, installs a link movement method
 * so links in its text can be tapped. All three constructors route through Initialize. Without
 * attributes nothing changes.
 */
using Android.Util;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.FontTextView")]
	public class FontTextView : AppCompatTextView
    {

        public FontTextView(Context context) : base(context)
        {
            Initialize(context);
        }

        public FontTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public FontTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs, defStyle);
        }

        /// <summary>
        /// Only the attribute set is consulted. The typed array is recycled before the flag is
        /// acted on, since its value has already been copied out.
        /// </summary>
        void Initialize(Context context, IAttributeSet attrs = null, int defStyle = 0)
        {
            if(attrs != null)
            {
                var styledAttrs = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TextView);
                // A custom attribute in the TextView styleable; it is false when not specified.
                var htmlEnabled = styledAttrs.GetBoolean(Resource.Styleable.TextView_htmlEnabled, false);
                styledAttrs.Recycle();

                if(htmlEnabled)
                {
                    // LinkMovementMethod routes touches on link spans to their click handlers.
                    MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
                }
            }
        }
    }
}
