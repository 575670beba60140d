/*
 * Paints a filled shape behind a frame layout's children, chosen by PieceStyle, which is read from
 * a layout attribute at construction: an arrow pointing right, a rectangle notched on the left, or
 * a plain rectangle. Three anti-aliased paints with rounded corners and a light shadow give the
 * normal, selected and disabled looks, and the Selected and Enabled setters swap which one OnDraw
 * uses. Each draw rebuilds the shape from the view's current drawing rect, so the shape follows
 * size changes.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelvaVan.Droid.Utilities;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.PuzzlePieceFrameLayout")]
    public class PuzzlePieceFrameLayout : FrameLayout
    {
        /// <summary>
        /// The values match the integer read from the layout attribute, and Source is used when the
        /// attribute is absent.
        /// </summary>
        public enum Style
        {
            Source = 0,
            Destination = 1,
            Default = 2
        }

        private Paint _bgPaint;
        private Paint _bgPaintNormal;
        private Paint _bgPaintSelected;
        private Paint _bgPaintDisabled;
        private Path _drawPath;
        private Rect _rect;
        /// <summary>
        /// The horizontal depth of the arrow point and of the notch, 24 dp converted to pixels once
        /// for all instances.
        /// </summary>
        private static readonly int PointLength = ViewUtilities.DpToPx(24);

        public PuzzlePieceFrameLayout(Context context) : this(context, null)
        {
        }

        public PuzzlePieceFrameLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public PuzzlePieceFrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            // Reads the first attribute of the styleable into PieceStyle, then recycles the
            // TypedArray.
            TypedArray a = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.PuzzlePieceFrameLayout, 0, 0);
            PieceStyle = (Style)a.GetInteger(0, (int) Style.Source);
            a.Recycle();
            // FrameLayout normally skips its own drawing; this call makes OnDraw run so the shape
            // is painted.
            SetWillNotDraw(false);
            
            // Rounds each corner of the shape path with an 8-pixel radius; the effect is shared by
            // all three paints.
            CornerPathEffect effect = new CornerPathEffect(8);

            _bgPaintNormal = new Paint(PaintFlags.AntiAlias);
            _bgPaintNormal.Color = Color.White;
            _bgPaintNormal.SetStyle(Paint.Style.Fill);
            _bgPaintNormal.SetPathEffect(effect);
            _bgPaintNormal.SetShadowLayer(3, 1, 1, Color.LightGray);

            _bgPaintSelected = new Paint(PaintFlags.AntiAlias);
            _bgPaintSelected.Color = new Color(ContextCompat.GetColor(Context, Resource.Color.colorBackgroundHome));
            _bgPaintSelected.SetStyle(Paint.Style.Fill);
            _bgPaintSelected.SetPathEffect(effect);
            _bgPaintSelected.SetShadowLayer(3, 1, 1, Color.LightGray);

            _bgPaintDisabled = new Paint(PaintFlags.AntiAlias);
            _bgPaintDisabled.Color = new Color(ContextCompat.GetColor(Context, Resource.Color.colorBackgroundHomeMedium));
            _bgPaintDisabled.SetStyle(Paint.Style.Fill);
            _bgPaintDisabled.SetPathEffect(effect);
            _bgPaintDisabled.SetShadowLayer(3, 1, 1, Color.LightGray);

            _drawPath = new Path();
            _rect = new Rect();
            _bgPaint = _bgPaintNormal;
            // Software rendering lets the shadow layer on the path be drawn, since hardware
            // acceleration on many Android versions draws shadow layers only for text.
            SetLayerType(LayerType.Software, null);
        }

        public Style PieceStyle { get; set; }

        protected override void OnDraw(Canvas canvas)
        {
            GetDrawingRect(_rect);
            // Insets the shape by 4 pixels on each side, which leaves room for the 3-pixel shadow,
            // offset by 1 pixel, to stay within the view.
            _rect.Left = _rect.Left + 4;
            _rect.Right = _rect.Right - 4;
            _rect.Top = _rect.Top + 4;
            _rect.Bottom = _rect.Bottom - 4;
            // The vertical centre of the inset rect, where the arrow tip and the notch point meet.
            int halfHeight = (_rect.Bottom + _rect.Top) / 2;

            _drawPath.Reset();

            // Source has a square left side, and its right side tapers to a point at mid-height,
            // PointLength in from the corners.
            if (PieceStyle == Style.Source)
            {
                _drawPath.MoveTo(_rect.Left, _rect.Bottom);
                _drawPath.LineTo(_rect.Left, _rect.Top);
                _drawPath.LineTo(_rect.Right - PointLength, _rect.Top);
                _drawPath.LineTo(_rect.Right, halfHeight);
                _drawPath.LineTo(_rect.Right - PointLength, _rect.Bottom);
                _drawPath.Close();
            }
            else if (PieceStyle == Style.Destination)
            {
                // Destination has a notch PointLength deep cut into its left side and a square
                // right side.
                _drawPath.MoveTo(_rect.Left, _rect.Bottom);
                _drawPath.LineTo(_rect.Left + PointLength, halfHeight);
                _drawPath.LineTo(_rect.Left, _rect.Top);
                _drawPath.LineTo(_rect.Right, _rect.Top);
                _drawPath.LineTo(_rect.Right, _rect.Bottom);
                _drawPath.Close();
            }
            else
            {
                _drawPath.MoveTo(_rect.Left, _rect.Bottom);
                _drawPath.LineTo(_rect.Left, _rect.Top);
                _drawPath.LineTo(_rect.Right, _rect.Top);
                _drawPath.LineTo(_rect.Right, _rect.Bottom);
                _drawPath.Close();
            }

            // The shape is drawn before base.OnDraw so that it stays beneath anything the base
            // draws.
            canvas.DrawPath(_drawPath, _bgPaint);

           
            base.OnDraw(canvas);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Redraws once attached so the shape is painted with the current size and paint.
            Invalidate();
        }

        public override bool Selected
        {
            get
            {
                return base.Selected;
            }
            set
            {
                // Disabled wins: while the view is not enabled, the disabled paint is kept
                // whatever the selection.
                if(Enabled)
                { 
                    if (value)
                        _bgPaint = _bgPaintSelected;
                    else
                        _bgPaint = _bgPaintNormal;
                }
                else
                {
                    _bgPaint = _bgPaintDisabled;
                }
                base.Selected = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // Re-enabling restores the selected or the normal paint according to the current
                // selection.
                if (value)
                {
                    if (Selected)
                        _bgPaint = _bgPaintSelected;
                    else
                        _bgPaint = _bgPaintNormal;
                }
                else
                {
                    _bgPaint = _bgPaintDisabled;
                }
                base.Enabled = value;
            }
        }
    }
}
