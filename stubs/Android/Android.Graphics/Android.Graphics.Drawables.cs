// Stand-in for Xamarin.Android's Android.Graphics.Drawables (Mono.Android.dll): drawables keep bounds, tint,
// alpha, level and state; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        Rect _bounds = new Rect();
        int[] _state = new int[0];
        protected Drawable() { }
        protected Drawable(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public int ResourceId { get; set; }
        public Rect Bounds { get => _bounds; set => SetBounds(value.Left, value.Top, value.Right, value.Bottom); }
        public void SetBounds(int left, int top, int right, int bottom) { _bounds = new Rect(left, top, right, bottom); OnBoundsChange(_bounds); }
        public void SetBounds(Rect bounds) => SetBounds(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
        protected virtual void OnBoundsChange(Rect bounds) { }
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int MinimumWidth => Math.Max(0, IntrinsicWidth);
        public virtual int MinimumHeight => Math.Max(0, IntrinsicHeight);
        public virtual int Alpha { get; set; } = 255;
        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public virtual int Opacity => -3;
        public virtual ColorFilter ColorFilter { get; set; }
        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));
        public virtual void SetTint(int tintColor) => SetTintList(ColorStateList.ValueOf(new Color(tintColor)));
        public virtual void SetTintList(ColorStateList tint) => TintList = tint;
        public virtual void SetTintMode(PorterDuff.Mode tintMode) => TintMode = tintMode;
        public ColorStateList TintList { get; private set; }
        public PorterDuff.Mode TintMode { get; private set; } = PorterDuff.Mode.SrcIn;
        public virtual bool IsStateful => false;
        public virtual int[] GetState() => _state;
        /// <summary>
        /// SetState here always calls OnStateChange, even for an equal state set, whereas Android
        /// calls it only when the new set differs from the current one and otherwise returns false.
        /// </summary>
        public virtual bool SetState(int[] stateSet) { _state = stateSet ?? new int[0]; return OnStateChange(_state); }
        protected virtual bool OnStateChange(int[] state) => false;
        public int Level { get; private set; }
        protected virtual bool OnLevelChange(int level) => false;
        public bool IsVisible { get; private set; } = true;
        public virtual bool SetVisible(bool visible, bool restart) { var changed = IsVisible != visible; IsVisible = visible; return changed; }
        public virtual Drawable Mutate() => this;
        public virtual Drawable Current => this;
        /// <summary>
        /// The base class here hands out a constant state whose NewDrawable returns this same
        /// instance, whereas Android's base Drawable returns null from GetConstantState.
        /// </summary>
        public virtual ConstantState GetConstantState() => new SimpleConstantState(this);
        public ICallback Callback { get; set; }
        public abstract void Draw(Canvas canvas);
        public virtual void SetFilterBitmap(bool filter) { }
        public virtual bool AutoMirrored { get; set; }

        public interface ICallback : IJavaObject
        {
            void InvalidateDrawable(Drawable who);
            void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when);
            void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what);
        }

        public abstract class ConstantState : Java.Lang.Object
        {
            public abstract Drawable NewDrawable();
            public virtual Drawable NewDrawable(Resources res) => NewDrawable();
        }
        class SimpleConstantState : ConstantState
        {
            readonly Drawable _d;
            public SimpleConstantState(Drawable d) { _d = d; }
            public override Drawable NewDrawable() => _d;
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override void Draw(Canvas canvas) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public Paint Paint { get; } = new Paint();
        public Android.Views.GravityFlags Gravity { get; set; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        public override void Draw(Canvas canvas) { }
    }

    public class GradientDrawable : Drawable
    {
        public enum Orientation { TopBottom = 0, TrBl = 1, RightLeft = 2, BrTl = 3, BottomTop = 4, BlTr = 5, LeftRight = 6, TlBr = 7 }
        public GradientDrawable() { }
        public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }
        public Orientation GradientOrientation { get; set; }
        public int[] Colors { get; set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public override void Draw(Canvas canvas) { }
    }
    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public class StateListDrawable : Drawable
    {
        /// <summary>
        /// Nothing ever adds to this list here, so Current is always null, whereas Android's
        /// StateListDrawable returns the added drawable whose state set matches the current state.
        /// </summary>
        readonly List<(int[] states, Drawable drawable)> _items = new List<(int[], Drawable)>();
        public override bool IsStateful => true;
        public override Drawable Current
        {
            get
            {
                var state = GetState();
                foreach (var i in _items)
                {
                    bool ok = true;
                    foreach (var s in i.states) if ((s > 0) != (Array.IndexOf(state, Math.Abs(s)) >= 0)) { ok = false; break; }
                    if (ok) return i.drawable;
                }
                return null;
            }
        }
        public override void Draw(Canvas canvas) { }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] _layers;
        public LayerDrawable(Drawable[] layers) { _layers = layers; }
        public Drawable GetDrawable(int index) => _layers[index];
        public override void Draw(Canvas canvas) { }
    }

    public class ShapeDrawable : Drawable { public Paint Paint { get; } = new Paint(); public override void Draw(Canvas canvas) { } }
    /// <summary>
    /// The inset argument is ignored here, unlike Android, which applies it on all four sides.
    /// </summary>
    public class InsetDrawable : Drawable { public InsetDrawable(Drawable drawable, int inset) { Drawable = drawable; } public Drawable Drawable { get; } public override void Draw(Canvas canvas) { } }
    public class TransitionDrawable : LayerDrawable
    {
        public TransitionDrawable(Drawable[] layers) : base(layers) { }
    }
    public class AnimationDrawable : Drawable
    {
        public bool IsRunning { get; private set; }
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
        public override void Draw(Canvas canvas) { }
    }
    /// <summary>
    /// Only content becomes a layer here and the color and mask are ignored; Android keeps the
    /// ripple color and adds the mask as a separate layer.
    /// </summary>
    public class RippleDrawable : LayerDrawable { public RippleDrawable(ColorStateList color, Drawable content, Drawable mask) : base(new[] { content }) { } }
    public class VectorDrawable : Drawable { public override void Draw(Canvas canvas) { } }
    public interface IAnimatable : IJavaObject { bool IsRunning { get; } void Start(); void Stop(); }
}
