// Stand-in for the Android Support Design library (Xamarin.Android.Support.Design: Android.Support.Design.Widget,
// Android.Support.Design.BottomNavigation): tabs, snackbars, app bar and coordinator layouts, bottom navigation
// and text input layouts keep their values and raise their events; nothing is drawn.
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

namespace Android.Support.Design.BottomNavigation
{
    public static class LabelVisibilityMode
    {
        public const int LabelVisibilityAuto = -1;
        public const int LabelVisibilitySelected = 0;
        public const int LabelVisibilityLabeled = 1;
        public const int LabelVisibilityUnlabeled = 2;
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class TabLayout : HorizontalScrollView
    {
        public const int ModeScrollable = 0, ModeFixed = 1, GravityFill = 0, GravityCenter = 1;
        readonly List<Tab> _tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
        Tab _selected;
        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int SelectedTabPosition => _selected?.Position ?? -1;
        public ColorStateList TabTextColors { get; set; }
        public Tab NewTab() => new Tab(this);
        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;
        public virtual void AddTab(Tab tab) => AddTab(tab, _tabs.Count, _tabs.Count == 0);
        public virtual void AddTab(Tab tab, bool setSelected) => AddTab(tab, _tabs.Count, setSelected);
        public virtual void AddTab(Tab tab, int position) => AddTab(tab, position, _tabs.Count == 0);
        /// <summary>
        /// The tab's owner is not checked, while the design library throws IllegalArgumentException
        /// for a tab created by another TabLayout.
        /// </summary>
        public virtual void AddTab(Tab tab, int position, bool setSelected)
        {
            _tabs.Insert(position, tab);
            if (setSelected) SelectTab(tab);
        }
        public void RemoveAllTabs() { _tabs.Clear(); _selected = null; }
        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Add(listener);
        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;
        internal void SelectTab(Tab tab)
        {
            if (tab == _selected)
            {
                if (tab != null) { foreach (var l in _listeners.ToArray()) l.OnTabReselected(tab); TabReselected?.Invoke(this, new TabReselectedEventArgs(tab)); }
                return;
            }
            var old = _selected;
            _selected = tab;
            if (old != null) { foreach (var l in _listeners.ToArray()) l.OnTabUnselected(old); TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old)); }
            if (tab != null) { foreach (var l in _listeners.ToArray()) l.OnTabSelected(tab); TabSelected?.Invoke(this, new TabSelectedEventArgs(tab)); }
        }
        Android.Support.V4.View.ViewPager _pager;
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager) => SetupWithViewPager(viewPager, true);
        /// <summary>
        /// autoRefresh is ignored and each call adds further PageSelected and TabSelected handlers
        /// without removing earlier ones, while the design library replaces its listeners and
        /// follows adapter changes when autoRefresh is true.
        /// </summary>
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager, bool autoRefresh)
        {
            _pager = viewPager;
            RemoveAllTabs();
            if (viewPager?.Adapter == null) return;
            for (int i = 0; i < viewPager.Adapter.Count; i++) AddTab(NewTab().SetText(viewPager.Adapter.GetPageTitleFormatted(i)), i == viewPager.CurrentItem);
            viewPager.PageSelected += (s, e) => SelectTab(GetTabAt(e.Position));
            TabSelected += (s, e) => { if (_pager.CurrentItem != e.Tab.Position) _pager.CurrentItem = e.Tab.Position; };
        }

        public sealed class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;
            internal Tab(TabLayout parent) { _parent = parent; }
            public int Position => _parent._tabs.IndexOf(this);
            public Java.Lang.ICharSequence TextFormatted { get; private set; }
            public string Text => TextFormatted?.ToString();
            /// <summary>
            /// No setters exist here for the content description, custom view or tag, so these stay
            /// null, unlike the design library's Tab.
            /// </summary>
            public Java.Lang.ICharSequence ContentDescriptionFormatted { get; private set; }
            public Drawable Icon { get; private set; }
            public View CustomView { get; private set; }
            public Java.Lang.Object Tag { get; private set; }
            public TabLayout Parent => _parent;
            public Tab SetText(string text) { TextFormatted = text == null ? null : new Java.Lang.String(text); return this; }
            public Tab SetText(Java.Lang.ICharSequence text) { TextFormatted = text; return this; }
            public Tab SetText(int resId) => SetText(_parent.Context.GetString(resId));
            public Tab SetIcon(Drawable icon) { Icon = icon; return this; }
            public Tab SetIcon(int resId) { Icon = _parent.Resources.GetDrawable(resId); return this; }
            public void Select() => _parent.SelectTab(this);
        }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }
        public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
        public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
        public class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
    }

    public class TabItem : View { public TabItem(Context context) : base(context) { } public TabItem(Context context, IAttributeSet attrs) : base(context, attrs) { } }

    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
        public abstract class BaseCallback : Java.Lang.Object
        {
            public const int DismissEventSwipe = 0, DismissEventAction = 1, DismissEventTimeout = 2, DismissEventManual = 3, DismissEventConsecutive = 4;
            public virtual void OnDismissed(Java.Lang.Object transientBottomBar, int e) { }
            public virtual void OnShown(Java.Lang.Object transientBottomBar) { }
        }
    }

    /// <summary>A snackbar: Show records it as shown and raises OnShown; its action or a timeout (Dismiss) raises OnDismissed.</summary>
    public sealed class Snackbar : BaseTransientBottomBar
    {
        public static readonly List<Snackbar> Shown = new List<Snackbar>();
        readonly List<BaseCallback> _callbacks = new List<BaseCallback>();
        Action<View> _action;
        Snackbar(View parent, string text, int duration)
        {
            View = new SnackbarLayout(parent.Context); Text = text; Duration = duration;
            // the design library's snackbar layout holds its text in @id/snackbar_text (the app's id of that name)
            ((SnackbarLayout)View).AddView(new TextView(parent.Context) { Id = AppResources.IdOf("id", "snackbar_text"), Text = text });
        }
        /// <summary>
        /// Any view is accepted, while the design library throws IllegalArgumentException when no
        /// suitable parent is found from the given view.
        /// </summary>
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);
        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId), duration);
        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString(), duration);
        public View View { get; }
        public string Text { get; private set; }
        public string ActionText { get; private set; }
        public int Duration { get; set; }
        public bool IsShown { get; private set; }
        /// <summary>
        /// Only the property changes; the TextView inside View keeps the first text, while the
        /// design library's setText updates the shown text.
        /// </summary>
        public Snackbar SetText(string text) { Text = text; return this; }
        public Snackbar SetAction(string text, Action<View> clickHandler) { ActionText = text; _action = clickHandler; return this; }
        public Snackbar SetAction(int resId, Action<View> clickHandler) => SetAction(View.Context.GetString(resId), clickHandler);
        public Snackbar SetAction(string text, View.IOnClickListener listener) { ActionText = text; _action = v => listener.OnClick(v); return this; }
        /// <summary>
        /// The colour is dropped here, while the design library applies it to the action button.
        /// </summary>
        public Snackbar SetActionTextColor(Color color) => this;
        public Snackbar SetActionTextColor(ColorStateList colors) => this;
        /// <summary>
        /// Callbacks added with AddCallback are cleared too, while the design library removes only
        /// the callback set by an earlier SetCallback.
        /// </summary>
        public Snackbar SetCallback(Callback callback) { _callbacks.Clear(); if (callback != null) _callbacks.Add(callback); return this; }
        public Snackbar AddCallback(BaseCallback callback) { _callbacks.Add(callback); return this; }
        /// <summary>
        /// OnShown runs at once and nothing dismisses the bar on its own, while the design library
        /// shows it after an animation and dismisses it when its duration runs out.
        /// </summary>
        public void Show() { IsShown = true; lock (Shown) Shown.Add(this); foreach (var c in _callbacks.ToArray()) c.OnShown(this); }
        /// <summary>Stands for the user tapping the snackbar's action.</summary>
        public void PerformAction() { _action?.Invoke(View); End(BaseCallback.DismissEventAction); }
        public void Dismiss() => End(BaseCallback.DismissEventManual);
        /// <summary>Stands for the snackbar's time running out.</summary>
        public void Timeout() => End(BaseCallback.DismissEventTimeout);
        void End(int e) { if (!IsShown) return; IsShown = false; foreach (var c in _callbacks.ToArray()) c.OnDismissed(this, e); }
        public class Callback : BaseCallback
        {
            public virtual void OnDismissed(Snackbar snackbar, int e) { }
            public virtual void OnShown(Snackbar snackbar) { }
            public override void OnDismissed(Java.Lang.Object transientBottomBar, int e) => OnDismissed((Snackbar)transientBottomBar, e);
            public override void OnShown(Java.Lang.Object transientBottomBar) => OnShown((Snackbar)transientBottomBar);
        }
        public sealed class SnackbarLayout : LinearLayout { public SnackbarLayout(Context context) : base(context) { } }
    }

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public Behavior Behavior { get; set; }
            public GravityFlags Gravity { get; set; }
        }
        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
            protected Behavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual void OnDependentViewRemoved(CoordinatorLayout parent, Java.Lang.Object child, View dependency) { }
            public virtual bool OnLayoutChild(CoordinatorLayout parent, Java.Lang.Object child, int layoutDirection) => false;
            public virtual bool OnMeasureChild(CoordinatorLayout parent, Java.Lang.Object child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed) => false;
            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes) => false;
            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes, int type) => OnStartNestedScroll(coordinatorLayout, child, directTargetChild, target, axes);
            public virtual void OnNestedScrollAccepted(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes) { }
            public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed) { }
            public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int type) => OnNestedScroll(coordinatorLayout, child, target, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed);
            public virtual void OnNestedPreScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dx, int dy, int[] consumed) { }
            public virtual void OnStopNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target) { }
            public virtual bool OnNestedFling(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, float velocityX, float velocityY, bool consumed) => false;
            public virtual bool OnNestedPreFling(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, float velocityX, float velocityY) => false;
            public virtual bool OnInterceptTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
            public virtual bool OnTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
        }
    }

    public class AppBarLayout : LinearLayout
    {
        /// <summary>
        /// Nothing adds to this list, as there is no AddOnOffsetChangedListener here, so only the
        /// OffsetChanged event is raised, unlike the design library.
        /// </summary>
        readonly List<IOnOffsetChangedListener> _listeners = new List<IOnOffsetChangedListener>();
        public AppBarLayout(Context context) : base(context) { Orientation = Android.Widget.Orientation.Vertical; }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Android.Widget.Orientation.Vertical; }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// The view's height stands in for the scroll range, while the design library sums the
        /// ranges of the children that have scroll flags.
        /// </summary>
        public int TotalScrollRange => Height;
        public bool Expanded { get; private set; } = true;
        public void SetExpanded(bool expanded) => SetExpanded(expanded, true);
        public void SetExpanded(bool expanded, bool animate)
        {
            Expanded = expanded;
            var offset = expanded ? 0 : -TotalScrollRange;
            foreach (var l in _listeners.ToArray()) l.OnOffsetChanged(this, offset);
            OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(this, offset));
        }
        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;
        public interface IOnOffsetChangedListener : IJavaObject { void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset); }
        public class OffsetChangedEventArgs : EventArgs { public OffsetChangedEventArgs(AppBarLayout a, int offset) { AppBarLayout = a; VerticalOffset = offset; } public AppBarLayout AppBarLayout { get; } public int VerticalOffset { get; } }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public const int ScrollFlagScroll = 1, ScrollFlagExitUntilCollapsed = 2, ScrollFlagEnterAlways = 4, ScrollFlagEnterAlwaysCollapsed = 8, ScrollFlagSnap = 16;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
        public class Behavior : CoordinatorLayout.Behavior
        {
            public Behavior() { }
            public Behavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        }
        public class ScrollingViewBehavior : CoordinatorLayout.Behavior
        {
            public ScrollingViewBehavior() { }
            public ScrollingViewBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
            protected ScrollingViewBehavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public override bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => dependency is AppBarLayout;
            public int TopAndBottomOffset { get; set; }
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context) { }
        public CollapsingToolbarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CollapsingToolbarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Title { get; set; }
    }

    /// <summary>A bottom navigation bar: a menu whose selected item is kept; selecting one raises NavigationItemSelected.</summary>
    public class BottomNavigationView : FrameLayout
    {
        readonly Android.Views.Menu _menu = new Android.Views.Menu();
        public BottomNavigationView(Context context) : base(context) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public BottomNavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected BottomNavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public IMenu Menu => _menu;
        public int LabelVisibilityMode { get; set; } = -1;
        public ColorStateList ItemIconTintList { get; set; }
        /// <summary>
        /// Starts at 0 with no item checked, while the design library checks the first menu item.
        /// </summary>
        int _selected;
        public int SelectedItemId
        {
            get => _selected;
            set
            {
                var item = _menu.FindItem(value);
                if (item == null) return;
                if (_selected == value) { NavigationItemReselected?.Invoke(this, new NavigationItemReselectedEventArgs(item)); return; }
                var args = new NavigationItemSelectedEventArgs(true, item);
                NavigationItemSelected?.Invoke(this, args);
                if (_listener != null) args.Handled = _listener.OnNavigationItemSelected(item);
                if (args.Handled) { _selected = value; item.SetChecked(true); }
            }
        }
        /// <summary>
        /// No setter for this listener exists here, so it stays null and the event's Handled value
        /// alone decides the selection, unlike the design library's
        /// SetOnNavigationItemSelectedListener.
        /// </summary>
        IOnNavigationItemSelectedListener _listener;
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;
        public event EventHandler<NavigationItemReselectedEventArgs> NavigationItemReselected;
        public interface IOnNavigationItemSelectedListener : IJavaObject { bool OnNavigationItemSelected(IMenuItem item); }
        public class NavigationItemSelectedEventArgs : EventArgs { public NavigationItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public class NavigationItemReselectedEventArgs : EventArgs { public NavigationItemReselectedEventArgs(IMenuItem item) { Item = item; } public IMenuItem Item { get; } }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public EditText EditText { get { for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is EditText e) return e; return null; } }
        public string Error { get; set; }
        public string Hint { get; set; }
    }
    public class TextInputEditText : AppCompatEditTextBase { public TextInputEditText(Context context) : base(context) { } public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { } }
    public class AppCompatEditTextBase : EditText { public AppCompatEditTextBase(Context context) : base(context) { } public AppCompatEditTextBase(Context context, IAttributeSet attrs) : base(context, attrs) { } }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class NavigationView : FrameLayout { public NavigationView(Context context) : base(context) { } public IMenu Menu { get; } = new Android.Views.Menu(); }
    public class BottomSheetBehavior : CoordinatorLayout.Behavior { public int State { get; set; } public int PeekHeight { get; set; } }
    public class BottomSheetDialog : Android.App.Dialog { public BottomSheetDialog(Context context) : base(context) { } }
}
