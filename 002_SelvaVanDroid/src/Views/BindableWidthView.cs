using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace SelvaVan.Droid.Views
{
    /// <summary>
    /// Exposes LayoutWidth so data binding can resize the view.
    /// </summary>
    [Register("selvavan.droid.views.BindableWidthView")]
    public class BindableWidthView : View
    {

        public BindableWidthView(Context context) : this(context, null)
        {
        }

        public BindableWidthView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public BindableWidthView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public int LayoutWidth
        {
            set
            {
                // Cannot set layout width during creation
                if (this.LayoutParameters != null)
                {
                    // Changing the width on the existing LayoutParameters does not request a new
                    // layout by itself, so one is requested here.
                    this.LayoutParameters.Width = value;
                    this.RequestLayout();
                }
            }
            get
            {
                // Returns the measured width, which can differ from the last value set until
                // layout has run.
                return this.Width;
            }
        }
    }
}
