/*
 * Button that draws its own left and right drawables next to its text, instead of at the button
 * edges. It reads drawableLeft, drawableRight, drawableTint and drawablePadding from XML, wraps
 * each drawable so it can be tinted, and pushes the button's pressed or enabled state into them.
 * The positions are computed on each draw from where the text actually starts and ends in the text
 * layout.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Util;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.FontButton")]
    public class FontButton : AppCompatButton
    {
        /// <summary>
        /// Used directly as a pixel count, because GetDimensionPixelSize returns its default
        /// unconverted, so this is 24 px, not 24 dp.
        /// </summary>
        const int DefaultPadding = 24;

        Drawable _drawableLeft;
        Drawable _drawableRight;
        ColorStateList _drawableTintList;

        /// <summary>
        /// Gap in pixels between the text and each drawable. Without XML attributes it stays 0, not
        /// DefaultPadding.
        /// </summary>
        public int DrawablePadding { get; set; }

        public Drawable DrawableLeft
        {
            get { return _drawableLeft; }
            set
            {
                // Clearing a drawable skips Invalidate, so the old image may stay on screen until
                // something else redraws the view.
                if (value == null)
                {
                    _drawableLeft = value;
                    return;
                }

                // Wrapping yields a drawable that DrawableCompat can tint on every API level.
                // SrcIn keeps the icon's shape and fills it with the tint color.
                _drawableLeft = DrawableCompat.Wrap(value);
                DrawableCompat.SetTintMode(DrawableLeft, PorterDuff.Mode.SrcIn);
                // Tint is applied only if a list already exists. Setting DrawableTintList later
                // re-tints whichever drawables are present.
                if (DrawableTintList != null)
                {
                    DrawableCompat.SetTintList(DrawableLeft, DrawableTintList);
                }

                Invalidate();
            }
        }

        public Drawable DrawableRight
        {
            get { return _drawableRight; }
            set
            {
                if (value == null)
                {
                    _drawableRight = value;
                    return;
                }

                _drawableRight = DrawableCompat.Wrap(value);
                DrawableCompat.SetTintMode(DrawableRight, PorterDuff.Mode.SrcIn);
                if (DrawableTintList != null)
                {
                    DrawableCompat.SetTintList(DrawableRight, DrawableTintList);
                }

                Invalidate();
            }
        }

        public ColorStateList DrawableTintList
        {
            get { return _drawableTintList; }
            set
            {
                _drawableTintList = value;
                if (DrawableLeft != null)
                {
                    DrawableCompat.SetTintList(DrawableLeft, DrawableTintList);
                }

                if (DrawableRight != null)
                {
                    DrawableCompat.SetTintList(DrawableRight, DrawableTintList);
                }

                Invalidate();
            }
        }

        public FontButton(Context context) : this(context, null) { }

        public FontButton(Context context, IAttributeSet attrs) : this(context, attrs, global::Android.Resource.Attribute.ButtonStyle) { }

        /// <summary>
        /// With null attrs, as in code-only construction, both drawables stay null and nothing
        /// extra is drawn.
        /// </summary>
        public FontButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (attrs != null)
            {
                TypedArray styledAttrs = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TextView);
                // Mutate gives this button its own drawable state, so tinting does not change
                // other views that use the same resource. The drawables are assigned before the
                // tint, so the tint setter on the next line applies to both.
                DrawableLeft = styledAttrs.GetDrawable(Resource.Styleable.TextView_drawableLeft)?.Mutate();
                DrawableRight = styledAttrs.GetDrawable(Resource.Styleable.TextView_drawableRight)?.Mutate();
                DrawableTintList = styledAttrs.GetColorStateList(Resource.Styleable.TextView_drawableTint);
                DrawablePadding = styledAttrs.GetDimensionPixelSize(Resource.Styleable.TextView_drawablePadding, DefaultPadding);
                // The typed array must be recycled once all values are read.
                styledAttrs.Recycle();
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            // The drawables are painted after the base button, so they sit on top of its
            // background.
            base.OnDraw(canvas);

            // Both drawables are centred vertically. For Height 100 and an IntrinsicHeight of 24,
            // top is 38 and bottom is 62. Integer division trims odd heights, so 25 gives 12 on
            // each side.
            int center = Height / 2;

            if (DrawableRight != null)
            {
                int top = center - DrawableRight.IntrinsicHeight / 2;
                int bottom = center + DrawableRight.IntrinsicHeight / 2;
                // GetPrimaryHorizontal(Text.Length) is the x of the text's end inside the layout,
                // and adding PaddingLeft converts it to view coordinates. Text ending at 120 with
                // PaddingLeft 16 and DrawablePadding 24 puts the left edge at 160.
                int left = (int)(Layout.GetPrimaryHorizontal(Text.Length) + PaddingLeft + DrawablePadding);
                int right = left + DrawableRight.IntrinsicWidth;
                DrawableRight.SetBounds(left, top, right, bottom);
                DrawableRight.Draw(canvas);
            }

            if (DrawableLeft != null)
            {
                int top = center - DrawableLeft.IntrinsicHeight / 2;
                int bottom = center + DrawableLeft.IntrinsicHeight / 2;
                // The right edge sits DrawablePadding before the first character. With the text
                // starting at 40, PaddingLeft 16 and DrawablePadding 24, right is 32, so a 24 px
                // icon spans 8 to 32.
                int right = (int)(Layout.GetPrimaryHorizontal(0) - DrawablePadding + PaddingLeft);
                int left = right - DrawableLeft.IntrinsicWidth;
                DrawableLeft.SetBounds(left, top, right, bottom);
                DrawableLeft.Draw(canvas);
            }
        }

        /// <summary>
        /// Passing the button's state array lets a state-based tint list pick, for example, the
        /// pressed or disabled color.
        /// </summary>
        protected override void DrawableStateChanged()
        {
            base.DrawableStateChanged();
            DrawableLeft?.SetState(GetDrawableState());
            DrawableRight?.SetState(GetDrawableState());
        }
    }
}
