// Stand-in for Xamarin.Android's Android.Widget (Mono.Android.dll): widgets keep their values (text, checked
// state, progress, image, selection...), run their input filters and raise their events when a value changes
// or when an action is performed; layouts keep their children; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }
    public enum ImageViewScaleType { Matrix = 0, FitXy = 1, FitStart = 2, FitCenter = 3, FitEnd = 4, Center = 5, CenterCrop = 6, CenterInside = 7 }
    [Flags] public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public class Toast : Java.Lang.Object
    {
        public static readonly List<string> Shown = new List<string>();
        public Toast(Context context) { Context = context; }
        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public void SetText(string s) => Text = s;
        /// <summary>
        /// Nothing appears on screen, unlike Android: Show only appends Text to the static Shown
        /// list, which nothing here clears. A toast built with only a View adds null.
        /// </summary>
        public void Show() { lock (Shown) Shown.Add(Text); }
        public void Cancel() { }
    }

    public class TextView : View
    {
        readonly SpannableStringBuilder _text = new SpannableStringBuilder();
        readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        IInputFilter[] _filters = new IInputFilter[0];
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Text { get => _text.ToString(); set => SetText(new Java.Lang.String(value ?? string.Empty), BufferType.Normal); }
        public virtual ICharSequence TextFormatted { get => _text; set => SetText(value, BufferType.Normal); }
        public int Length() => _text.Length();
        public void SetText(string text, BufferType type) => SetText(new Java.Lang.String(text ?? string.Empty), type);
        public void SetText(int resid) => Text = Resources.GetString(resid);
        public void SetText(ICharSequence text, BufferType type)
        {
            var before = _text.ToString();
            var value = text ?? new Java.Lang.String(string.Empty);
            foreach (var f in _filters)
            {
                var filtered = f.FilterFormatted(value, 0, value.Length(), new SpannableString(string.Empty), 0, 0);
                if (filtered != null) value = filtered;
            }
            foreach (var w in _watchers.ToArray()) w.BeforeTextChanged(_text, 0, before.Length, value.Length());
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(before, 0, before.Length, value.Length()));
            var filters = _text.GetFilters();
            _text.SetFilters(null);
            _text.Replace(0, _text.Length(), value);
            _text.SetFilters(filters);
            if (SelectionStart > _text.Length() || SelectionStart < 0) SelectionStart = SelectionEnd = _text.Length();
            OnTextChanged(_text, 0, before.Length, value.Length());
            foreach (var w in _watchers.ToArray()) w.OnTextChanged(_text, 0, before.Length, value.Length());
            TextChanged?.Invoke(this, new TextChangedEventArgs(_text.ToString(), 0, before.Length, value.Length()));
            foreach (var w in _watchers.ToArray()) w.AfterTextChanged(_text);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(_text));
        }
        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
        /// <summary>Stands for the user typing: the text is put in at the cursor through the input filters.</summary>
        public void Type(string typed)
        {
            int st = System.Math.Max(0, System.Math.Min(SelectionStart, _text.Length())), en = System.Math.Max(st, System.Math.Min(SelectionEnd, _text.Length()));
            ICharSequence value = new Java.Lang.String(typed);
            foreach (var f in _filters)
            {
                var filtered = f.FilterFormatted(value, 0, value.Length(), _text, st, en);
                if (filtered != null) value = filtered;
            }
            var s = _text.ToString();
            var next = s.Substring(0, st) + value + s.Substring(en);
            // Typing is replayed as a whole-text replacement, so watchers get start 0 and the full
            // old and new lengths. Android reports only the range that was typed over.
            SetText(new Java.Lang.String(next), BufferType.Editable);
            SelectionStart = SelectionEnd = st + value.Length();
        }
        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        IOnEditorActionListener _editorListener;
        /// <summary>
        /// With no listener, or one that returns false, only the EditorAction event is raised.
        /// Android's TextView also handles some actions itself, such as moving focus on Next and
        /// hiding the keyboard on Done.
        /// </summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            if (_editorListener != null && _editorListener.OnEditorAction(this, actionCode, null)) return;
            var e = new EditorActionEventArgs(false, actionCode, null);
            EditorAction?.Invoke(this, e);
        }
        public void SetFilters(IInputFilter[] filters) { _filters = filters ?? new IInputFilter[0]; _text.SetFilters(_filters); }
        public IInputFilter[] GetFilters() => _filters;

        public virtual string Hint { get => HintFormatted?.ToString(); set => HintFormatted = value == null ? null : new Java.Lang.String(value); }
        public virtual ICharSequence HintFormatted { get; set; }
        public virtual ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);
        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);
        public void SetTextColor(ColorStateList colors) => TextColors = colors;
        public ColorStateList HintTextColors { get; private set; }
        public virtual float TextSize { get; set; } = 14f;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
        public int TextAppearanceResource { get; private set; }
        /// <summary>
        /// Only the resource id is recorded. Android applies the appearance's colour, size and
        /// typeface to the view.
        /// </summary>
        public void SetTextAppearance(int resId) => TextAppearanceResource = resId;
        public void SetTextAppearance(Context context, int resId) => TextAppearanceResource = resId;
        public virtual Typeface Typeface { get; set; } = Typeface.Default;
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public TextPaint Paint { get; } = new TextPaint();
        public PaintFlags PaintFlags { get => Paint.Flags; set => Paint.Flags = value; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;
        public virtual ImeAction ImeOptions { get; set; }
        public virtual int MaxLines { get; set; } = int.MaxValue;
        public virtual int MinLines { get; set; }
        public void SetSingleLine() => SetSingleLine(true);
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        /// <summary>
        /// Counts newline characters plus one, with no wrapping. For "a\nb" this gives 2, and for
        /// empty text it gives 1. Android returns 0 before layout and counts wrapped lines.
        /// </summary>
        public int LineCount => 1 + Text.Count(c => c == '\n');
        public virtual TextUtilsTruncateAt Ellipsize { get; set; }
        public virtual void SetMaxWidth(int maxpixels) => MaxWidth = maxpixels;
        public virtual int MaxWidth { get; set; } = int.MaxValue;
        public virtual int MinWidth { get; set; }
        public virtual int MaxEms { get; set; }
        public virtual int CompoundDrawablePadding { get; set; }
        public Drawable[] GetCompoundDrawablesRelative() => _compound;
        Drawable[] _compound = new Drawable[4];
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => _compound = new[] { left, top, right, bottom };
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
            => _compound = new[] { left, top, right, bottom }.Select(id => id == 0 ? null : Resources.GetDrawable(id)).ToArray();
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => _compound = new[] { start, top, end, bottom };
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public bool IsCursorVisible { get; private set; } = true;
        public bool TextIsSelectable { get; set; }
        public bool AllCaps { get; private set; }
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public int SelectionStart { get; protected set; }
        public int SelectionEnd { get; protected set; }
        public void SetSelection(int index) => SetSelection(index, index);
        public void SetSelection(int start, int stop)
        {
            if (start < 0 || stop > _text.Length() || start > stop) throw new Java.Lang.IndexOutOfBoundsException($"setSpan ({start} ... {stop}) ends beyond length {_text.Length()}");
            SelectionStart = start; SelectionEnd = stop;
        }
        public override bool OnCheckIsTextEditor() => false;
        /// <summary>
        /// Always null in this stub. Android returns a Layout once the view has been laid out.
        /// </summary>
        public Android.Text.Layout Layout => null;
        /// <summary>
        /// Goes through the Text setter, so watchers see a full replacement starting at 0.
        /// Android's append reports start at the old length and only the added characters.
        /// </summary>
        public void Append(string text) => Text = Text + text;
        public void Append(ICharSequence text) { var b = new SpannableStringBuilder(TextFormatted); b.Append(text); TextFormatted = b; }
        public virtual string Error { get; set; }
        public virtual void SetPaintFlags(PaintFlags flags) => Paint.Flags = flags;

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public interface IOnEditorActionListener : IJavaObject { bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e); }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = true; FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Focusable = true; FocusableInTouchMode = true; }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override bool OnCheckIsTextEditor() => true;
        public void SelectAll() => SetSelection(0, Length());
    }

    public class AutoCompleteTextView : EditText { public AutoCompleteTextView(Context context) : base(context) { } public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { } }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; Focusable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICheckable : IJavaObject { bool Checked { get; set; } void Toggle(); }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool _checked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                RefreshDrawableState();
                _listener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        IOnCheckedChangeListener _listener;
        public Drawable ButtonDrawable { get; set; }
        public ColorStateList ButtonTintList { get; set; }
        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override void Toggle() { if (!Checked) base.Toggle(); }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ToggleButton : CompoundButton { public ToggleButton(Context context) : base(context) { } }

    public class CheckedTextView : TextView, ICheckable
    {
        bool _checked;
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckedTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool Checked { get => _checked; set { _checked = value; RefreshDrawableState(); } }
        public virtual void Toggle() => Checked = !Checked;
        public Drawable CheckMarkDrawable { get; set; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Drawable Drawable { get; private set; }
        public int ImageResource { get; private set; }
        public Bitmap ImageBitmap { get; private set; }
        /// <summary>
        /// Unlike Android, the other ImageView methods never change ImageResource, Drawable or
        /// ImageBitmap.
        /// </summary>
        public virtual void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = resId == 0 ? null : Resources.GetDrawable(resId); }
        public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResource = 0; ImageBitmap = (drawable as BitmapDrawable)?.Bitmap; }
        public virtual void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResource = 0; Drawable = bm == null ? null : new BitmapDrawable(Resources, bm); }
        /// <summary>
        /// Only ImageUri is stored; Drawable, ImageResource and ImageBitmap keep their previous
        /// values. Android resolves the Uri into a drawable and clears the resource id.
        /// </summary>
        public virtual void SetImageURI(Android.Net.Uri uri) { ImageUri = uri; }
        public Android.Net.Uri ImageUri { get; private set; }
        public virtual ImageViewScaleType GetScaleType() => _scaleType;
        public virtual void SetScaleType(ImageViewScaleType scaleType) => _scaleType = scaleType;
        ImageViewScaleType _scaleType = ImageViewScaleType.FitCenter;
        public virtual Matrix ImageMatrix { get; set; } = new Matrix();
        public virtual bool AdjustViewBounds { get; set; }
        public virtual bool CropToPadding { get; set; }
        public virtual ColorStateList ImageTintList { get; set; }
        public virtual PorterDuff.Mode ImageTintMode { get; set; }
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        /// <summary>
        /// The argument is ignored. Android stores the maximum width for measuring.
        /// </summary>
        public void SetMaxWidth(int maxWidth) { }
        public enum ScaleType { Matrix = 0, FitXy = 1, FitStart = 2, FitCenter = 3, FitEnd = 4, Center = 5, CenterCrop = 6, CenterInside = 7 }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; Focusable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int _progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Setting Max or Min here leaves Progress as it is. Android's setMax and setMin clamp the
        /// current progress into the new range.
        /// </summary>
        public virtual int Max { get; set; } = 100;
        public virtual int Min { get; set; }
        public virtual int Progress { get => _progress; set => SetProgress(value, false); }
        public virtual void SetProgress(int progress, bool animate) { var v = System.Math.Max(Min, System.Math.Min(Max, progress)); var changed = v != _progress; _progress = v; if (changed) OnProgressRefresh(v); }
        internal virtual void OnProgressRefresh(int progress) { }
        public virtual int SecondaryProgress { get; set; }
        public virtual bool Indeterminate { get; set; }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;
        IOnSeekBarChangeListener _listener;
        internal override void OnProgressRefresh(int progress)
        {
            // fromUser is always false here, even when the change comes from Drag. Android reports
            // true for a change made by the user.
            _listener?.OnProgressChanged(this, progress, false);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, false));
        }
        /// <summary>Stands for the user dragging the thumb to a value.</summary>
        public void Drag(int progress)
        {
            _listener?.OnStartTrackingTouch(this); StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            var v = System.Math.Max(Min, System.Math.Min(Max, progress));
            if (v != Progress) { base.SetProgress(v, false); }
            _listener?.OnStopTrackingTouch(this); StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }
        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }
        public class ProgressChangedEventArgs : EventArgs { public ProgressChangedEventArgs(SeekBar s, int p, bool fromUser) { SeekBar = s; Progress = p; FromUser = fromUser; } public SeekBar SeekBar { get; } public int Progress { get; } public bool FromUser { get; } }
        public class StartTrackingTouchEventArgs : EventArgs { public StartTrackingTouchEventArgs(SeekBar s) { SeekBar = s; } public SeekBar SeekBar { get; } }
        public class StopTrackingTouchEventArgs : EventArgs { public StopTrackingTouchEventArgs(SeekBar s) { SeekBar = s; } public SeekBar SeekBar { get; } }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Orientation Orientation { get; set; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual float WeightSum { get; set; } = -1;
        public virtual bool BaselineAligned { get; set; } = true;
        public ShowDividers ShowDividers { get; set; }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => Orientation == Orientation.Horizontal ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }
    [Flags] public enum ShowDividers { None = 0, Beginning = 1, Middle = 2, End = 4 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual GravityFlags Gravity { get; set; }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class TableLayout : LinearLayout { public TableLayout(Context context) : base(context) { } }
    public class TableRow : LinearLayout { public TableRow(Context context) : base(context) { } }
    public class GridLayout : ViewGroup { public GridLayout(Context context) : base(context) { } }
    public class Space : View { public Space(Context context) : base(context) { } public Space(Context context, IAttributeSet attrs) : base(context, attrs) { } }
    public class ViewFlipper : FrameLayout { public ViewFlipper(Context context) : base(context) { } public int DisplayedChild { get; set; } }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        /// <summary>
        /// The event is raised and every RadioButton child is rewritten even when id is already
        /// checked. Android returns early for a repeated id other than -1.
        /// </summary>
        public void Check(int id)
        {
            CheckedRadioButtonId = id;
            for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is RadioButton rb) rb.Checked = rb.Id == id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; } public int CheckedId { get; } }
    }

    public class DatePicker : FrameLayout
    {
        DateTime _date = DateTime.Today;
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Year => _date.Year;
        public int Month => _date.Month - 1;
        public int DayOfMonth => _date.Day;
        public DateTime DateTime { get => _date; set => UpdateDate(value.Year, value.Month - 1, value.Day); }
        public event EventHandler<DateChangedEventArgs> DateChanged;
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            _date = new DateTime(year, month + 1, dayOfMonth);
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
        }
        /// <summary>
        /// The listener argument is dropped and DateChanged is not raised. Android keeps the
        /// listener and calls it on later date changes.
        /// </summary>
        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener listener) { _date = new DateTime(year, monthOfYear + 1, dayOfMonth); }
        public interface IOnDateChangedListener : IJavaObject { void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth); }
        public class DateChangedEventArgs : EventArgs { public DateChangedEventArgs(int y, int m, int d) { Year = y; MonthOfYear = m; DayOfMonth = d; } public int Year { get; } public int MonthOfYear { get; } public int DayOfMonth { get; } }
    }

    public class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context) { }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        /// <summary>
        /// Value is stored as given. Android's NumberPicker bounds or wraps it into
        /// MinValue..MaxValue.
        /// </summary>
        public int Value { get; set; }
        public string[] DisplayedValues { get; set; }
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(View contentView, int width, int height) { ContentView = contentView; Width = width; Height = height; }
        public PopupWindow(Context context) { }
        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool IsShowing { get; private set; }
        public bool Focusable { get; set; }
        public Drawable BackgroundDrawable { get; set; }
        public event EventHandler DismissEvent;
        public void SetBackgroundDrawable(Drawable d) => BackgroundDrawable = d;
        public void Dismiss() { if (IsShowing) { IsShowing = false; DismissEvent?.Invoke(this, EventArgs.Empty); } }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        bool HasStableIds { get; }
        int ViewTypeCount { get; }
        int GetItemViewType(int position);
        bool IsEmpty { get; }
    }
    public interface IListAdapter : IAdapter { bool AreAllItemsEnabled(); bool IsEnabled(int position); }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }
    public interface IFilterable : IJavaObject { Filter Filter { get; } }
    public abstract class Filter : Java.Lang.Object { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool HasStableIds => false;
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public event EventHandler DataSetChanged;
        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
        public virtual void NotifyDataSetInvalidated() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected readonly List<object> Items;
        readonly Context _context;
        public ArrayAdapter(Context context, int resource) { _context = context; Items = new List<object>(); }
        public ArrayAdapter(Context context, int resource, IList objects) { _context = context; Items = objects.Cast<object>().ToList(); }
        public override int Count => Items.Count;
        public override Java.Lang.Object GetItem(int position) => Items[position] as Java.Lang.Object ?? new Java.Lang.String(Items[position]?.ToString());
        public override long GetItemId(int position) => position;
        /// <summary>
        /// A new TextView is made on each call, ignoring convertView and the resource id. Android
        /// inflates the resource and reuses convertView.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(_context) { Text = Items[position]?.ToString() };
        public void Add(Java.Lang.Object item) { Items.Add(item); NotifyDataSetChanged(); }
        public void Clear() { Items.Clear(); NotifyDataSetChanged(); }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int InvalidPosition = -1;
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public virtual int Count => RawAdapter?.Count ?? 0;
        protected abstract IAdapter RawAdapter { get; }
        public virtual Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 ? RawAdapter?.GetItem(SelectedItemPosition) : null;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public virtual bool PerformItemClick(View view, int position, long id) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id)); return ItemClick != null; }
        /// <summary>
        /// The event passes a null view and uses the position as the id. Android passes the
        /// adapter's item id for that position.
        /// </summary>
        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            if (position >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
            else NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
        }
        public class ItemClickEventArgs : EventArgs { public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; } }
        public class ItemLongClickEventArgs : EventArgs { public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; } public bool Handled { get; set; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; } }
        public class ItemSelectedEventArgs : EventArgs { public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; } }
        public class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; } public AdapterView Parent { get; } }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual T Adapter { get; set; }
        protected override IAdapter RawAdapter => Adapter;
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ChoiceMode ChoiceMode { get; set; }
        /// <summary>
        /// Empty body; nothing scrolls and the Scroll event is never raised.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
        public event EventHandler<ScrollEventArgs> Scroll;
        public class ScrollEventArgs : EventArgs { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Divider { get; set; }
    }

    public class ExpandableListView : ListView
    {
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        public AbsSpinner(Context context) : base(context) { }
        public AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class VideoView : SurfaceView { public VideoView(Context context) : base(context) { } }
    public class Chronometer : TextView { public Chronometer(Context context) : base(context) { } }
    public class RatingBar : AbsSeekBar { public RatingBar(Context context) : base(context) { } public float Rating { get; set; } }
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Query { get; private set; }
    }
    public class ViewAnimator : FrameLayout { public ViewAnimator(Context context) : base(context) { } }
    public class ViewSwitcher : ViewAnimator { public ViewSwitcher(Context context) : base(context) { } }
    /// <summary>
    /// IsFinished is fixed at true and ForceFinished does nothing. Android's Scroller tracks a
    /// running scroll.
    /// </summary>
    public class Scroller : Java.Lang.Object { public Scroller(Context context) { } public bool IsFinished => true; public void ForceFinished(bool finished) { } }
    public class OverScroller : Java.Lang.Object { public OverScroller(Context context) { } public bool IsFinished => true; }
    public class RemoteViews : Java.Lang.Object { }
    public class Toolbar : ViewGroup { public Toolbar(Context context) : base(context) { } }
}

namespace Java.Lang
{
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
    }
}

namespace Android.Text
{
    public class Layout : Java.Lang.Object
    {
        /// <summary>
        /// Fixed values: one line and an x offset of 0 for every offset, whatever the text.
        /// </summary>
        public int LineCount => 1;
        public float GetPrimaryHorizontal(int offset) => 0;
    }
}
