/*
 * Shows a bitmap with rounded corners inside a green rounded outline, with a filled green square
 * and a check icon drawn in its bottom-right corner. The constructor loads the drawables and
 * paints once and sets a 3 px padding. SetImageBitmap rounds any bitmap that is assigned. OnDraw
 * paints the outline, the square and the icon over the image on every pass.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Util;

namespace SelvaVan.Droid.Views
{
    [Android.Runtime.Register("selvavan.droid.views.CheckImageView")]
    public class CheckImageView : AppCompatImageView
    {
        private Android.Graphics.Drawables.Drawable _iconCheck;
        private Android.Graphics.Drawables.Drawable _iconX;

        private Paint _validPaint;
        private Paint _invalidPaint;

        private Rect _drawRect;
        private RectF _drawRectF;

        private bool _validCheck;
        private float _rectPadding;
        
        public CheckImageView(Context context) : this(context, null) { }

        public CheckImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        /// <summary>
        /// CropToPadding with the 3 px padding keeps the image inside the stroked border. The paint
        /// and rects are built here so OnDraw reuses them instead of allocating on each frame.
        /// </summary>
        public CheckImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            CropToPadding = true;
            SetPadding(3, 3, 3, 3);

            _iconCheck = ContextCompat.GetDrawable(context, Resource.Drawable.shape_check_valid);
            _iconX = ContextCompat.GetDrawable(context, Resource.Drawable.shape_check_invalid);

            _validPaint = new Paint(PaintFlags.AntiAlias);
            _validPaint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.GreenValid));
            _validPaint.StrokeWidth = 5.0f;
            _drawRect = new Rect();
            _drawRectF = new RectF();

            _rectPadding = 3.0f;
        }

        /// <summary>
        /// Wraps the bitmap in a RoundedBitmapDrawable with a 10 px corner radius, so callers get
        /// rounded corners without preparing the bitmap themselves.
        /// </summary>
        public override void SetImageBitmap(Bitmap bm)
        {
            RoundedBitmapDrawable drawable = RoundedBitmapDrawableFactory.Create(Resources, bm);
            drawable.CornerRadius = 10;
            SetImageDrawable(drawable);
        }

        /// <summary>
        /// Example for a 200x100 drawing rect at the origin: the border is stroked on (3,3,197,97),
        /// the filled square covers (157,57,197,97), and the icon is placed in (170,70,190,90).
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            Paint paint = _validPaint;

            GetDrawingRect(_drawRect);
            _drawRectF.Set(_drawRect);
            _drawRectF.Left += _rectPadding;
            _drawRectF.Top += _rectPadding;
            _drawRectF.Right -= _rectPadding;
            _drawRectF.Bottom -= _rectPadding;

            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawRoundRect(_drawRectF, 6.0f, 6.0f, paint);

            paint.SetStyle(Paint.Style.Fill);
            // Left and Top are set from the already inset Right and Bottom, so the 40 px square
            // sits flush inside the border's bottom-right corner.
            _drawRectF.Left = _drawRectF.Right - 40.0f;
            _drawRectF.Top = _drawRectF.Bottom - 40.0f;
            canvas.DrawRoundRect(_drawRectF, 4.0f, 4.0f, paint);

            // The icon bounds come from the un-inset _drawRect, which gives a 20 px square 10 px
            // in from the edges and centred in the 40 px square.
            _iconCheck.SetBounds(_drawRect.Right - 30, _drawRect.Bottom - 30, _drawRect.Right - 10, _drawRect.Bottom - 10);
            _iconCheck.Draw(canvas);
        }
    }
}
