/*
 * An AppCompat image view that tints its image with a color state list, read from its own styled
 * attribute or assigned through ImageTintList. The tint is applied as a color filter resolved for
 * the view's current drawable state. When the list is stateful, e.g. pressed versus normal, the
 * color is re-resolved on every state change.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace SelvaVan.Droid.Views
{
    [Android.Runtime.Register("selvavan.droid.views.TintableImageView")]
    public class TintableImageView : AppCompatImageView
    {
        ColorStateList _tint;

        /// <summary>
        /// This constructor reads no attributes, so the tint stays null until ImageTintList is set.
        /// </summary>
        public TintableImageView(Context context) : base(context)
        {
        }


        public TintableImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TintableImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.TintableImageView, defStyle, 0);
            // Attribute index 0 holds the tint list; it may be absent, which leaves the tint null.
            _tint = typedArray.GetColorStateList(0);
            typedArray.Recycle();
        }

        protected override void DrawableStateChanged()
        {
            base.DrawableStateChanged();
            if (_tint?.IsStateful ?? false)
            {
                UpdateTintColor();
            }
        }

        void UpdateTintColor()
        {

            if (_tint == null)
            {
                return;
            }

            // States that the list doesn't match fall back to black.
            int color = _tint.GetColorForState(GetDrawableState(), Color.Black);
            SetColorFilter(new Color(color));
        }

        /// <summary>
        /// Overrides the platform tint so that the value is applied through this class's color
        /// filter instead.
        /// </summary>
        public override ColorStateList ImageTintList
        {
            get => _tint;
            set
            {
                _tint = value;
                UpdateTintColor();
            }
        }
    }
}
