// Stand-in for the Android Support Library v7 (Xamarin.Android.Support.v7.AppCompat, .RecyclerView, .CardView:
// Android.Support.V7.App, Android.Support.V7.Widget, Android.Support.V7.Widget.Helper): AppCompatActivity with its
// support action bar and toolbar; a RecyclerView that binds its adapter's items to view holders (every item, since
// nothing scrolls off a screen here) and keeps its layout manager and decorations; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        public const int DisplayHomeAsUp = 4, DisplayShowTitle = 8, DisplayShowHome = 2, DisplayShowCustom = 16;
        public abstract string Title { get; set; }
        public abstract string Subtitle { get; set; }
        public abstract bool IsShowing { get; }
        public abstract void Show();
        public abstract void Hide();
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);
        public abstract void SetHomeButtonEnabled(bool enabled);
        public abstract void SetDisplayShowTitleEnabled(bool showTitle);
        public abstract void SetDisplayShowHomeEnabled(bool showHome);
        public abstract void SetDisplayShowCustomEnabled(bool showCustom);
        public abstract void SetHomeAsUpIndicator(int resId);
        public abstract void SetHomeAsUpIndicator(Drawable indicator);
        public abstract void SetCustomView(Android.Views.View view);
        public abstract void SetCustomView(int resId);
        public abstract Android.Views.View CustomView { get; }
        public abstract void SetBackgroundDrawable(Drawable d);
        public abstract void SetIcon(int resId);
        public abstract void SetTitle(int resId);
        public abstract float Elevation { get; set; }
        public abstract void SetHomeActionContentDescription(int resId);
        public abstract void SetDisplayOptions(int options);
        public abstract int DisplayOptions { get; }
    }

    internal sealed class ToolbarActionBar : ActionBar
    {
        readonly Android.Support.V7.Widget.Toolbar _toolbar;
        readonly Context _context;
        bool _showing = true;
        int _options = DisplayShowTitle | DisplayShowHome;
        Android.Views.View _custom;
        public ToolbarActionBar(Android.Support.V7.Widget.Toolbar toolbar, Context context) { _toolbar = toolbar; _context = context; }
        public override string Title { get => _toolbar?.Title ?? _title; set { _title = value; if (_toolbar != null) _toolbar.Title = value; } }
        string _title;
        public override string Subtitle { get => _toolbar?.Subtitle; set { if (_toolbar != null) _toolbar.Subtitle = value; } }
        public override bool IsShowing => _showing;
        public override void Show() { _showing = true; if (_toolbar != null) _toolbar.Visibility = ViewStates.Visible; }
        public override void Hide() { _showing = false; if (_toolbar != null) _toolbar.Visibility = ViewStates.Gone; }
        void Opt(int flag, bool on) => _options = on ? _options | flag : _options & ~flag;
        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => Opt(DisplayHomeAsUp, showHomeAsUp);
        /// <summary>
        /// Ignored in this stub, unlike the support library, where a Toolbar-backed action bar also
        /// treats the navigation button as always enabled, so the two agree in effect.
        /// </summary>
        public override void SetHomeButtonEnabled(bool enabled) { }
        /// <summary>
        /// Only the display-option flag is flipped here; in the support library enabling home-as-up
        /// also shows the toolbar's navigation icon, which this stub never touches.
        /// </summary>
        public override void SetDisplayShowTitleEnabled(bool showTitle) => Opt(DisplayShowTitle, showTitle);
        public override void SetDisplayShowHomeEnabled(bool showHome) => Opt(DisplayShowHome, showHome);
        public override void SetDisplayShowCustomEnabled(bool showCustom) => Opt(DisplayShowCustom, showCustom);
        public override void SetHomeAsUpIndicator(int resId) { if (_toolbar != null) _toolbar.NavigationIcon = _context.Resources.GetDrawable(resId); }
        public override void SetHomeAsUpIndicator(Drawable indicator) { if (_toolbar != null) _toolbar.NavigationIcon = indicator; }
        public override void SetCustomView(Android.Views.View view) => _custom = view;
        public override void SetCustomView(int resId) => _custom = LayoutInflater.From(_context).Inflate(resId, null);
        public override Android.Views.View CustomView => _custom;
        public override void SetBackgroundDrawable(Drawable d) { if (_toolbar != null) _toolbar.Background = d; }
        /// <summary>
        /// Does nothing in this stub, unlike the support library, where the icon resource is set on
        /// the toolbar.
        /// </summary>
        public override void SetIcon(int resId) { }
        public override void SetTitle(int resId) => Title = _context.GetString(resId);
        /// <summary>
        /// Kept only as a number in this stub; the support library applies the elevation to the
        /// toolbar view.
        /// </summary>
        public override float Elevation { get; set; }
        public override void SetHomeActionContentDescription(int resId) { }
        public override void SetDisplayOptions(int options) => _options = options;
        public override int DisplayOptions => _options;
    }

    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        public const int ModeNightNo = 1;
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar _actionBar;
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ActionBar SupportActionBar => _actionBar;
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { _actionBar = toolbar == null ? null : new ToolbarActionBar(toolbar, this); if (toolbar != null && Title != null) toolbar.Title = Title; }
        /// <summary>
        /// Always goes back and returns true in this stub; the support library navigates to the
        /// parent activity from the manifest and returns false when there is none.
        /// </summary>
        public override bool OnSupportNavigateUp() { OnBackPressed(); return true; }
        protected override void OnTitleChanged(Java.Lang.ICharSequence title, Color color) { if (_actionBar != null) _actionBar.Title = title?.ToString(); }
    }

    public class AppCompatDialog : Android.App.Dialog { public AppCompatDialog(Context context) : base(context) { } public AppCompatDialog(Context context, int theme) : base(context, theme) { } }

    public class AlertDialog : AppCompatDialog
    {
        internal string TitleText;
        string _message;
        internal string MessageText { get => _message; set { _message = value; ShowMessageText(value); } }
        internal readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        protected AlertDialog(Context context) : base(context) { }
        public string Message => MessageText;
        public string Title => TitleText;
        public void SetMessage(string message) => MessageText = message;
        public void SetTitle(string title) => TitleText = title;
        /// <summary>Stands for a tap on one of the dialog's buttons: its handler runs and the dialog closes.</summary>
        public void Click(int whichButton)
        {
            if (Buttons.TryGetValue(whichButton, out var b)) b.handler?.Invoke(this, new DialogClickEventArgs(whichButton));
            Dismiss();
        }
        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            readonly AlertDialog _dialog;
            public Builder(Context context) { _context = context; _dialog = new AlertDialog(context); }
            /// <summary>
            /// The theme resource is ignored in this stub, while the support library styles the
            /// dialog with it.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }
            public Context Context => _context;
            public Builder SetTitle(string title) { _dialog.TitleText = title; return this; }
            public Builder SetTitle(int titleId) { _dialog.TitleText = _context.GetString(titleId); return this; }
            public Builder SetTitle(Java.Lang.ICharSequence title) { _dialog.TitleText = title?.ToString(); return this; }
            public Builder SetMessage(string message) { _dialog.MessageText = message; return this; }
            public Builder SetMessage(int messageId) { _dialog.MessageText = _context.GetString(messageId); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { _dialog.MessageText = message?.ToString(); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            /// <summary>
            /// Ignores the icon in this stub, unlike the support library, where the dialog shows it
            /// beside the title.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons[Android.App.AlertDialog.ButtonPositive] = (text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons[Android.App.AlertDialog.ButtonNegative] = (text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons[Android.App.AlertDialog.ButtonNeutral] = (text, handler); return this; }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(_context.GetString(textId), handler);
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { _dialog.SetOnDismissListener(l); return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener l) { _dialog.SetOnCancelListener(l); return this; }
            /// <summary>
            /// Returns the one dialog made when the builder was constructed, so repeated calls give
            /// the same instance; the support library builds a new dialog on each Create.
            /// </summary>
            public AlertDialog Create() => _dialog;
            public AlertDialog Show() { _dialog.Show(); return _dialog; }
        }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object { }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual string Title { get; set; }
        public virtual string Subtitle { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        public void SetTitle(int resId) => Title = Context.GetString(resId);
        public Drawable NavigationIcon { get; set; }
        public void SetNavigationIcon(int resId) => NavigationIcon = Resources.GetDrawable(resId);
        public event EventHandler NavigationClick;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public IMenu Menu { get; } = new Android.Views.Menu();
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatRadioButton : RadioButton { public AppCompatRadioButton(Context context) : base(context) { } public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { } }
    public class AppCompatSeekBar : SeekBar
    {
        public AppCompatSeekBar(Context context) : base(context) { }
        public AppCompatSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatSeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatSpinner : Spinner { public AppCompatSpinner(Context context) : base(context) { } public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { } }
    public class AppCompatAutoCompleteTextView : AutoCompleteTextView { public AppCompatAutoCompleteTextView(Context context) : base(context) { } public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { } }
    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public float Radius { get; set; }
        public ColorStateList CardBackgroundColor { get; private set; }
    }
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Query { get; private set; }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        /// <summary>
        /// Raises submit even for an empty or null query here, while the support library submits
        /// only a non-empty query. Both handlers receive Handled as false.
        /// </summary>
        public void SetQuery(string query, bool submit)
        {
            Query = query;
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, query));
            if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, query));
        }
        public class QueryTextChangeEventArgs : EventArgs { public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; } public bool Handled { get; set; } public string NewText { get; } }
        public class QueryTextSubmitEventArgs : EventArgs { public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; } public bool Handled { get; set; } public string Query { get; } }
    }
    public class LinearLayoutCompat : LinearLayout { public LinearLayoutCompat(Context context) : base(context) { } public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context, attrs) { } }
    public class ListPopupWindow : Java.Lang.Object { public ListPopupWindow(Context context) { } public void Show() { } public void Dismiss() { } }
    public class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context context, View anchor) { }
        public IMenu Menu { get; } = new Android.Views.Menu();
        /// <summary>
        /// Nothing is shown in this stub, so MenuItemClick is never raised, unlike the support
        /// library popup.
        /// </summary>
        public void Show() { }
        public void Dismiss() { }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
    }

    /// <summary>
    /// A recycler view that binds every item of its adapter to a view holder as soon as the adapter is set or its
    /// data changes (nothing scrolls off a screen here), keeping the holders as its children in adapter order.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
        Adapter _adapter;
        LayoutManager _layout;
        readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        readonly Observer _observer;
        public RecyclerView(Context context) : base(context) { _observer = new Observer(this); }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { _observer = new Observer(this); }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

        public virtual Adapter GetAdapter() => _adapter;
        public virtual void SetAdapter(Adapter adapter) => Swap(adapter);
        public virtual void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews) => Swap(adapter);
        void Swap(Adapter adapter)
        {
            if (_adapter != null) { _adapter.UnregisterAdapterDataObserver(_observer); _adapter.OnDetachedFromRecyclerView(this); }
            _adapter = adapter;
            if (_adapter != null) { _adapter.RegisterAdapterDataObserver(_observer); _adapter.OnAttachedToRecyclerView(this); }
            Rebind();
        }
        public virtual LayoutManager GetLayoutManager() => _layout;
        public virtual void SetLayoutManager(LayoutManager layout) { _layout = layout; if (layout != null) layout.RecyclerView = this; RequestLayout(); }
        public bool HasFixedSize { get; set; }
        ItemAnimator _animator = new DefaultItemAnimator();
        public bool NestedScrollingEnabled { get; set; } = true;
        RecycledViewPool _pool = new RecycledViewPool();
        public int ScrollState { get; private set; }
        public void AddItemDecoration(ItemDecoration decor) { _decorations.Add(decor); Invalidate(); }
        public void AddItemDecoration(ItemDecoration decor, int index) { _decorations.Insert(index < 0 ? _decorations.Count : index, decor); Invalidate(); }
        public void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);
        public void InvalidateItemDecorations() => Invalidate();
        public int ItemDecorationCount => _decorations.Count;
        public ItemDecoration GetItemDecorationAt(int index) => _decorations[index];
        public event EventHandler<ScrollEventArgs> ScrollChange2;
        public void ScrollToPosition(int position) { _layout?.ScrollToPosition(position); NotifyScrolled(0, 0); }
        /// <summary>
        /// Jumps at once in this stub; the support library animates the scroll.
        /// </summary>
        public void SmoothScrollToPosition(int position) => ScrollToPosition(position);
        void NotifyScrolled(int dx, int dy) { foreach (var l in _scrollListeners.ToArray()) l.OnScrolled(this, dx, dy); }
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;
        public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);
        public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);
        public View FindChildViewUnder(float x, float y)
        {
            for (int i = ChildCount - 1; i >= 0; i--) { var c = GetChildAt(i); if (x >= c.Left && x < c.Right && y >= c.Top && y < c.Bottom) return c; }
            return null;
        }
        public override void Draw(Canvas c)
        {
            var state = new State(this);
            foreach (var d in _decorations) d.OnDraw(c, this, state);
            base.Draw(c);
            foreach (var d in _decorations) d.OnDrawOver(c, this, state);
        }

        internal void Rebind()
        {
            foreach (var h in _holders) { _adapter?.OnViewRecycled(h); RemoveView(h.ItemView); }
            _holders.Clear();
            if (_adapter == null) return;
            for (int i = 0; i < _adapter.ItemCount; i++) BindAt(i, i);
            var state = new State(this);
            // The offsets are requested, but each call fills a new Rect that is thrown away, so
            // decorations never shift items here, unlike the support library.
            foreach (var h in _holders) foreach (var d in _decorations) d.GetItemOffsets(new Rect(), h.ItemView, this, state);
        }
        void BindAt(int position, int index)
        {
            var type = _adapter.GetItemViewType(position);
            var holder = _adapter.CreateViewHolder(this, type);
            holder.Owner = this;
            holder.ItemViewType = type;
            holder.ItemId = _adapter.HasStableIds ? _adapter.GetItemId(position) : NoPosition;
            _holders.Insert(index, holder);
            Renumber();
            AddView(holder.ItemView, index);
            _adapter.BindViewHolder(holder, position);
            _adapter.OnViewAttachedToWindow(holder);
        }
        void Renumber() { for (int i = 0; i < _holders.Count; i++) _holders[i].Position = i; }
        internal void ItemsChanged(int start, int count)
        {
            if (_adapter == null) return;
            for (int i = start; i < start + count && i < _holders.Count; i++) _adapter.BindViewHolder(_holders[i], i);
        }
        internal void ItemsInserted(int start, int count)
        {
            if (_adapter == null) return;
            for (int i = 0; i < count; i++) BindAt(start + i, start + i);
        }
        internal void ItemsRemoved(int start, int count)
        {
            for (int i = 0; i < count && start < _holders.Count; i++)
            {
                var h = _holders[start];
                _adapter?.OnViewDetachedFromWindow(h);
                _adapter?.OnViewRecycled(h);
                _holders.RemoveAt(start);
                RemoveView(h.ItemView);
                h.Position = NoPosition;
            }
            Renumber();
        }
        internal void ItemMoved(int from, int to)
        {
            if (from < 0 || from >= _holders.Count || to < 0 || to >= _holders.Count) return;
            var h = _holders[from];
            _holders.RemoveAt(from); _holders.Insert(to, h);
            RemoveView(h.ItemView); AddView(h.ItemView, to);
            Renumber();
        }

        class Observer : AdapterDataObserver
        {
            readonly RecyclerView _rv;
            public Observer(RecyclerView rv) { _rv = rv; }
            public override void OnChanged() => _rv.Rebind();
            public override void OnItemRangeChanged(int positionStart, int itemCount) => _rv.ItemsChanged(positionStart, itemCount);
            public override void OnItemRangeInserted(int positionStart, int itemCount) => _rv.ItemsInserted(positionStart, itemCount);
            public override void OnItemRangeRemoved(int positionStart, int itemCount) => _rv.ItemsRemoved(positionStart, itemCount);
            public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => _rv.ItemMoved(fromPosition, toPosition);
        }

        public class ScrollEventArgs : EventArgs { public int Dx { get; set; } public int Dy { get; set; } }

        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> _observers = new List<AdapterDataObserver>();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            public bool HasStableIds { get; set; }
            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType) { var h = OnCreateViewHolder(parent, viewType); h.ItemViewType = viewType; return h; }
            /// <summary>
            /// Payloads always arrive empty in this stub; the support library passes along the
            /// payloads given to NotifyItemRangeChanged.
            /// </summary>
            public void BindViewHolder(ViewHolder holder, int position) { holder.Position = position; OnBindViewHolder(holder, position, new List<Java.Lang.Object>()); }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual bool OnFailedToRecycleView(Java.Lang.Object holder) => false;
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public void RegisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Add(observer);
            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Remove(observer);
            void Each(Action<AdapterDataObserver> a) { foreach (var o in _observers.ToArray()) a(o); }
            public virtual void NotifyDataSetChanged() => Each(o => o.OnChanged());
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Each(o => o.OnItemRangeChanged(positionStart, itemCount));
            /// <summary>
            /// The payload is dropped here, so OnBindViewHolder receives no payloads for this
            /// change.
            /// </summary>
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Each(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(o => o.OnItemRangeInserted(positionStart, itemCount));
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(o => o.OnItemRangeRemoved(positionStart, itemCount));
            public void NotifyItemMoved(int fromPosition, int toPosition) => Each(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => OnItemRangeChanged(positionStart, itemCount);
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public View ItemView { get; set; }
            internal RecyclerView Owner;
            internal int Position = NoPosition;
            /// <summary>
            /// Both positions are the same index in this stub, whereas the support library can
            /// report them differently while a layout is pending.
            /// </summary>
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public long ItemId { get; internal set; } = NoPosition;
            public int ItemViewType { get; internal set; }
            public bool IsRecyclable { get; set; } = true;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            internal RecyclerView RecyclerView;
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public int Width => RecyclerView?.Width ?? 0;
            public int Height => RecyclerView?.Height ?? 0;
            public int PaddingLeft => RecyclerView?.PaddingLeft ?? 0;
            public int PaddingRight => RecyclerView?.PaddingRight ?? 0;
            public int PaddingTop => RecyclerView?.PaddingTop ?? 0;
            public int PaddingBottom => RecyclerView?.PaddingBottom ?? 0;
            public virtual bool CanScrollVertically() => false;
            public virtual bool CanScrollHorizontally() => false;
            public virtual void ScrollToPosition(int position) { }
            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) => ScrollToPosition(position);
            /// <summary>
            /// Abstract in the support library, where each layout manager must supply it; here it
            /// gives wrap-content on both sides.
            /// </summary>
            public virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            public virtual void OnLayoutChildren(Recycler recycler, State state) { }
            public virtual bool SupportsPredictiveItemAnimations() => false;
            public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;
            public int GetDecoratedTop(View child) => child.Top;
            public int GetDecoratedBottom(View child) => child.Bottom;
            public int GetDecoratedLeft(View child) => child.Left;
            public int GetDecoratedRight(View child) => child.Right;
            public int GetItemViewType(View view) => RecyclerView?.GetChildViewHolder(view)?.ItemViewType ?? 0;
            public bool IsAutoMeasureEnabled { get; set; } = true;
            public void RequestLayout() => RecyclerView?.RequestLayout();
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) => outRect.Set(0, 0, 0, 0);
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
            /// <summary>
            /// Always false in this stub, since nothing is animated.
            /// </summary>
            public bool IsRunning => false;
            public virtual void EndAnimations() { }
        }

        public class State : Java.Lang.Object
        {
            readonly RecyclerView _rv;
            internal State(RecyclerView rv) { _rv = rv; }
            public int ItemCount => _rv.GetAdapter()?.ItemCount ?? 0;
        }

        public class Recycler : Java.Lang.Object { }
        public class RecycledViewPool : Java.Lang.Object { public void SetMaxRecycledViews(int viewType, int max) { } public void Clear() { } }
        public abstract class SmoothScroller : Java.Lang.Object { public int TargetPosition { get; set; } }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            /// <summary>
            /// Always null here; the support library returns the holder bound to the child.
            /// </summary>
            public ViewHolder ViewHolder => null;
        }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator { }
    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator { public bool SupportsChangeAnimations { get; set; } = true; }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        /// <summary>
        /// Attributes and styles are ignored in this stub, so this is always a vertical,
        /// non-reversed manager, while the support library reads orientation and more from the
        /// attributes.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        int _scrollTarget;
        public override void ScrollToPosition(int position) => _scrollTarget = position;
        /// <summary>
        /// Gives the last scroll target, clamped to the last item, rather than the first item
        /// actually on screen as in the support library. With 10 items and ScrollToPosition(25),
        /// the result is 9.
        /// </summary>
        public int FindFirstVisibleItemPosition() => ItemCount == 0 ? RecyclerView.NoPosition : Math.Min(_scrollTarget, ItemCount - 1);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int SpanCount { get; set; }
        public void SetSpanSizeLookup(SpanSizeLookup lookup) => _lookup = lookup ?? new DefaultSpanSizeLookup();
        SpanSizeLookup _lookup = new DefaultSpanSizeLookup();
        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            protected SpanSizeLookup() { }
            protected SpanSizeLookup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int GetSpanSize(int position);
            public virtual int GetSpanIndex(int position, int spanCount)
            {
                int index = 0;
                for (int i = 0; i < position; i++) { var s = GetSpanSize(i); index += s; if (index == spanCount) index = 0; else if (index > spanCount) index = s; }
                return index + GetSpanSize(position) > spanCount ? 0 : index;
            }
            public virtual int GetSpanGroupIndex(int adapterPosition, int spanCount)
            {
                int group = 0, index = 0;
                for (int i = 0; i < adapterPosition; i++) { var s = GetSpanSize(i); index += s; if (index == spanCount) { index = 0; group++; } else if (index > spanCount) { index = s; group++; } }
                if (index + GetSpanSize(adapterPosition) > spanCount) group++;
                return group;
            }
        }
        public sealed class DefaultSpanSizeLookup : SpanSizeLookup { public override int GetSpanSize(int position) => 1; }
        public new class LayoutParams : RecyclerView.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public int SpanIndex { get; internal set; }
        }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        /// <summary>
        /// The orientation is ignored in this stub, unlike the support library, which keeps it for
        /// layout.
        /// </summary>
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        /// <summary>
        /// Draws nothing and leaves Drawable null in this stub; the support library takes the
        /// divider from the theme and draws it between items.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { }
        public Drawable Drawable { get; private set; }
    }

    public class LinearSmoothScroller : RecyclerView.SmoothScroller { public LinearSmoothScroller(Context context) { } }
    /// <summary>
    /// Does nothing in this stub, so no snapping is attached, unlike the support library.
    /// </summary>
    public abstract class SnapHelper : Java.Lang.Object { public void AttachToRecyclerView(RecyclerView recyclerView) { } }
    public class LinearSnapHelper : SnapHelper { }
    public class PagerSnapHelper : SnapHelper { }
}

namespace Android.Support.V7.Widget.Helper
{
    using View = Android.Views.View;

    /// <summary>Item drag and swipe: the callback is kept; a test or the stand-in host drives Swipe/Move to raise it.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        public const int AnimationTypeSwipeSuccess = 2, AnimationTypeSwipeCancel = 4, AnimationTypeDrag = 8;
        readonly Callback _callback;
        RecyclerView _rv;
        public ItemTouchHelper(Callback callback) { _callback = callback; }
        public void AttachToRecyclerView(RecyclerView recyclerView) { _rv?.RemoveItemDecoration(this); _rv = recyclerView; _rv?.AddItemDecoration(this); }
        public void StartDrag(RecyclerView.ViewHolder viewHolder) => _callback.OnSelectedChanged(viewHolder, ActionStateDrag);
        /// <summary>Stands for the user swiping an item away in a direction.</summary>
        public void Swipe(RecyclerView.ViewHolder viewHolder, int direction)
        {
            _callback.OnSelectedChanged(viewHolder, ActionStateSwipe);
            _callback.OnSwiped(viewHolder, direction);
            _callback.ClearView(_rv, viewHolder);
        }
        /// <summary>Stands for the user dragging an item onto another.</summary>
        public bool Move(RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            _callback.OnSelectedChanged(viewHolder, ActionStateDrag);
            var moved = _callback.CanDropOver(_rv, viewHolder, target) && _callback.OnMove(_rv, viewHolder, target);
            _callback.ClearView(_rv, viewHolder);
            _callback.OnSelectedChanged(null, ActionStateIdle);
            return moved;
        }

        public abstract class Callback : Java.Lang.Object
        {
            protected Callback() { }
            protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public const int DefaultDragAnimationDuration = 200;
            public const int DefaultSwipeAnimationDuration = 250;
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual bool CanDropOver(RecyclerView recyclerView, RecyclerView.ViewHolder current, RecyclerView.ViewHolder target) => true;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual bool IsLongPressDragEnabled => true;
            public virtual bool IsItemViewSwipeEnabled => true;
            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual float GetMoveThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual long GetAnimationDuration(RecyclerView recyclerView, int animationType, float animateDx, float animateDy) => animationType == AnimationTypeDrag ? DefaultDragAnimationDuration : DefaultSwipeAnimationDuration;
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);
            class ItemTouchUIUtilImpl : Java.Lang.Object, IItemTouchUIUtil
            {
                public void ClearView(View view) { view.TranslationX = 0; view.TranslationY = 0; }
                public void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { view.TranslationX = dX; view.TranslationY = dY; }
                public void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { }
                public void OnSelected(View view) { }
            }
        }

        public abstract class SimpleCallback : Callback
        {
            protected SimpleCallback(int dragDirs, int swipeDirs) { DefaultDragDirs = dragDirs; DefaultSwipeDirs = swipeDirs; }
            protected SimpleCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int DefaultDragDirs { get; set; }
            public int DefaultSwipeDirs { get; set; }
            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => DefaultDragDirs;
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => DefaultSwipeDirs;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
        }
    }

    public interface IItemTouchUIUtil : IJavaObject
    {
        void ClearView(View view);
        void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnSelected(View view);
    }
}
