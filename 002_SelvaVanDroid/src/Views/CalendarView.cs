/*
 * Shows a scrollable list of months for picking a date range and keeps it in step with a
 * CalendarViewModel through MvvmCross bindings. CalendarView hosts a vertical RecyclerView whose
 * MonthsAdapter turns each month item into a MonthViewHolder. Each holder fills a seven-column
 * MonthLayout grid with square DayView cells. Tapping a DayView runs the bound selection command
 * with that day's view model. The view model's SelectedIndexRange flows back into the view, the
 * adapter and the highlight decoration, and the adapter calls NotifyDataSetChanged so that months
 * are rebound with the range's start and end days marked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Util;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Target;
using MvvmCross.Binding.Droid.Views;
using static SelvaVan.Core.ViewModels.CalendarViewModel;

namespace SelvaVan.Droid.Views
{
    /// <summary>
    /// The registered Java name lets layout XML inflate this view by that tag.
    /// </summary>
    [Register("selvavan.droid.views.CalendarView")]
    public sealed class CalendarView : FrameLayout, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        private readonly AccessibilityManager _accessibilityManager;
        private RecyclerView _monthsRecyclerView;
        private MonthsAdapter _monthsAdapter;
        private DayRangeHighlightDecoration _highlightDecoration;
        /// <summary>
        /// Drawable resource ids for the range's start and end, set in the constructor and handed
        /// to the highlight decoration.
        /// </summary>
        private int _startDateBackground;
        private int _endDateBackground;

        public CalendarView(Context context)
            : this(context, null)
        {
        }

        public CalendarView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public CalendarView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            // The binding context is created first so that DelayBind further down has a context to
            // queue its bindings on.
            BindingContext = new MvxAndroidBindingContext(Context,
                    this,
                    null);

            if (attrs != null)
            {
                // When attributes are present, each background comes from the CalendarView
                // styleable. A missing attribute yields 0, not the pill defaults used below.
                var typedArray = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.CalendarView, 0, 0);
                try
                {
                    StartDateBackground = typedArray.GetResourceId(Resource.Styleable.CalendarView_startDateBackground, 0);
                    EndDateBackground = typedArray.GetResourceId(Resource.Styleable.CalendarView_endDateBackground, 0);
                }
                finally
                {
                    // Recycling in finally returns the TypedArray even if a lookup throws.
                    typedArray.Recycle();
                }
            }
            else
            {
                // Instances created in code with no attributes fall back to the left and right
                // pill drawables.
                StartDateBackground = Resource.Drawable.pill_background_left_active;
                EndDateBackground = Resource.Drawable.pill_background_right_active;
            }

            _accessibilityManager = AccessibilityManager.FromContext(context);

            _monthsRecyclerView = new RecyclerView(Context);
            _monthsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            // The decoration receives the two ids as values here, so they must already be set.
            // Changing the properties later does not reach it.
            _highlightDecoration = new DayRangeHighlightDecoration(_monthsRecyclerView, StartDateBackground, EndDateBackground);
            _monthsRecyclerView.AddItemDecoration(_highlightDecoration);

            _monthsRecyclerView.Background = new ColorDrawable(Color.White);

            _monthsAdapter = new MonthsAdapter(this);
            _monthsRecyclerView.SetAdapter(_monthsAdapter);

            var layoutparams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                                                            ViewGroup.LayoutParams.MatchParent);

            AddView(_monthsRecyclerView, layoutparams);

            // Bindings are queued until a DataContext is set. The view model's SelectedIndexRange
            // then feeds both this view (and through it the adapter) and the decoration.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CalendarView, CalendarViewModel>();
                set.Bind(_monthsAdapter).For(a => a.Items).To(vm => vm.Months);
                set.Bind(_monthsAdapter).For(a => a.SelectionChangedCommand).To(vm => vm.SelectedDateChanged);
                set.Bind(this).For(a => a.SelectedIndexRange).To(vm => vm.SelectedIndexRange);
                set.Bind(_highlightDecoration).For(d => d.SelectedIndexRange).To(vm => vm.SelectedIndexRange);
                set.Apply();
            });
        }

        public int StartDateBackground
        {
            get => _startDateBackground;
            set => _startDateBackground = value;
        }

        public int EndDateBackground
        {
            get => _endDateBackground;
            set => _endDateBackground = value;
        }

        /// <summary>
        /// Setting the range forwards it to the adapter, which rebinds the months, and then
        /// announces the new range to accessibility services.
        /// </summary>
        public DateIndexRange SelectedIndexRange
        {
            get => _monthsAdapter.SelectedIndexRange;
            set
            {
                _monthsAdapter.SelectedIndexRange = value;

                if (_accessibilityManager.IsEnabled)
                {
                    // DateTime.MinValue is treated as no selection, so no announcement is sent for
                    // it.
                    if (value.CalendarVM.SelectedDate != DateTime.MinValue)
                    {
                        var ev = AccessibilityEvent.Obtain();
                        // Both dates are looked up by month index and day index in the view
                        // model's Months, so both index pairs must be in range of that list.
                        var startDate = value.CalendarVM.Months[value.StartIndex.MonthIndex].Days[value.StartIndex.DayIndex].Date;
                        var endDate = value.CalendarVM.Months[value.EndIndex.MonthIndex].Days[value.EndIndex.DayIndex].Date;
                        // The announcement is the cd_range_selected string filled with the start
                        // and end dates in the long date pattern.
                        ev.Text.Add(new Java.Lang.String(Resources.GetString(Resource.String.cd_range_selected,
                                                                             new Java.Lang.String(startDate.ToString("D")),
                                                                             new Java.Lang.String(endDate.ToString("D")))));
                        ev.EventType = EventTypes.Announcement;
                        _accessibilityManager.SendAccessibilityEvent(ev);
                    }
                }
            }
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            // Setting DataContext goes straight to the binding context, which is what fires the
            // delayed bindings.
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        /// <summary>
        /// Context is cast to Activity, so the view must be created with an Activity context. The
        /// adapter inflates month rows through this inflater.
        /// </summary>
        public LayoutInflater LayoutInflater => ((Android.App.Activity)Context).LayoutInflater;
    }

    /// <summary>
    /// Adapts the bound list of MonthViewModel items into month rows. Every setter calls
    /// NotifyDataSetChanged, so the list rebinds whenever the items, the command or the range
    /// change.
    /// </summary>
    class MonthsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The owner is held weakly, so this reference alone does not keep the CalendarView alive.
        /// Get returns it only while it is still referenced elsewhere.
        /// </summary>
        private WeakReference<IMvxLayoutInflaterHolder> _holder;
        private IList _items;
        private ICommand _selectionChangedCommand;
        private DateIndexRange _selectedIndexRange;
        private DateIndex _selectedIndex;

        /// <summary>
        /// Starts with an empty list, so ItemCount is 0 until the Months binding sets Items.
        /// </summary>
        public MonthsAdapter(IMvxLayoutInflaterHolder holder) : this(holder, new List<object>())
        { }

        public MonthsAdapter(IMvxLayoutInflaterHolder holder, IList items)
        {
            _holder = new WeakReference<IMvxLayoutInflaterHolder>(holder);
            _items = items;
            // Stable ids come from GetItemId, which lets RecyclerView match rows to months across
            // NotifyDataSetChanged.
            HasStableIds = true;
        }

        public IList Items
        {
            get => _items;
            set
            {
                _items = value;
                NotifyDataSetChanged();
            }
        }

        public ICommand SelectionChangedCommand
        {
            get => _selectionChangedCommand;
            set
            {
                _selectionChangedCommand = value;
                NotifyDataSetChanged();
            }
        }

        public DateIndexRange SelectedIndexRange
        {
            get => _selectedIndexRange;
            set
            {
                _selectedIndexRange = value;
                NotifyDataSetChanged();
            }
        }

        public DateIndex SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                NotifyDataSetChanged();
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = _holder.Get().LayoutInflater.Inflate(Resource.Layout.Item_Month, parent, attachToRoot: false);

            // The command current at creation time is captured in the holder and passed to every
            // DayView it builds. Later SelectionChangedCommand values are not pushed into existing
            // holders.
            return new MonthViewHolder(view, SelectionChangedCommand);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as MonthViewHolder;
            // Setting Data clears the flags on every day, so the range marks below must come after
            // it.
            viewHolder.Data = Items[position] as MonthViewModel;

            // Start and end are checked separately. For a range from month 0 day 5 to month 1 day
            // 10, row 0 marks day 5 as selected and row 1 marks day 10 as post date. A range
            // inside one month marks both days in the same row.
            if (position == SelectedIndexRange.StartIndex.MonthIndex)
            {
                viewHolder.SelectWithdrawIndex(SelectedIndexRange.StartIndex.DayIndex);
            }
            if (position == SelectedIndexRange.EndIndex.MonthIndex)
            {
                viewHolder.SelectPostDateIndex(SelectedIndexRange.EndIndex.DayIndex);
            }
        }

        /// <summary>
        /// The id is the month's MonthIndex, so months need distinct indices for the stable ids to
        /// hold.
        /// </summary>
        public override long GetItemId(int position) => (Items[position] as MonthViewModel).MonthIndex;

        public override int ItemCount => Items.Count;
    }

    /// <summary>
    /// Holds one month row: a title and a MonthLayout whose DayView children are reused and resized
    /// to the month's day count on each bind.
    /// </summary>
    class MonthViewHolder : RecyclerView.ViewHolder
    {
        private MonthViewModel _data;
        private ICommand _daySelectedCommand;
        private TextView _titleText;

        public MonthViewHolder(View itemView, ICommand daySelectedCommand) : base(itemView)
        {
            _daySelectedCommand = daySelectedCommand;
            _titleText = itemView.FindViewById<TextView>(Resource.Id.title_staff_group_name);
            Month = itemView.FindViewById<MonthLayout>(Resource.Id.month);
        }

        public MonthViewModel Data
        {
            get => _data;
            set
            {
                _data = value;
                _titleText.Text = value.Title;

                // Children are added until the count matches the days. For example, a holder with
                // 28 views showing a month of 31 gets three new DayViews, each wired to the
                // captured command.
                if (Month.ChildCount != value.Days.Count)
                {
                    while (Month.ChildCount < value.Days.Count)
                    {
                        var dayView = new DayView(ItemView.Context, _daySelectedCommand);
                        var layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                                                                      ViewGroup.LayoutParams.MatchParent);
                        Month.AddView(dayView, layoutParams);
                    }

                    var removeCount = Month.ChildCount - value.Days.Count;
                    if (removeCount > 0)
                    {
                        Month.RemoveViews(value.Days.Count - 1, removeCount);
                    }
                }

                // Every child gets its new day model and has both the framework Selected state and
                // PostDate cleared. This wipes marks left from the month the holder showed before.
                for (int dayIndex = 0; dayIndex < Month.ChildCount; dayIndex++)
                {
                    var dayView = Month.GetChildAt(dayIndex) as DayView;
                    dayView.DayViewModel = value.Days[dayIndex];
                    dayView.Selected = false;
                    dayView.PostDate = false;
                }
            }
        }

        public MonthLayout Month { get; set; }

        /// <summary>
        /// The range start uses the framework's selected state while the end uses the custom
        /// post-date state, so the color selector can style each end differently.
        /// </summary>
        public void SelectWithdrawIndex(int dayIndex)
        {
            Month.GetChildAt(dayIndex).Selected = true;
        }

        public void SelectPostDateIndex(int dayIndex)
        {
            (Month.GetChildAt(dayIndex) as DayView).PostDate = true;
        }
    }

    /// <summary>
    /// Square text cell for one day. Its look comes from a color state list driven by the framework
    /// states plus three custom states: post date, today and selectable day.
    /// </summary>
    class DayView : FontTextView
    {
        private ICommand _selectedCommand;
        private DayViewModel _dayViewModel;
        private bool _postDate;
        private bool _isToday;
        private bool _selectableDay;

        private static readonly int[] StatePostDate = { Resource.Attribute.state_post_date };
        private static readonly int[] StateToday = { Resource.Attribute.state_today };
        private static readonly int[] StateSelectableDay = { Resource.Attribute.state_selectable_day };

        public DayView(Context context, ICommand selectedCommand) : base(context)
        {
            _selectedCommand = selectedCommand;

            TextViewCompat.SetTextAppearance(this, Resource.Style.CalendarTextAppearance);
            // Text color comes from a selector, so each RefreshDrawableState call recolors the
            // text without further code.
            this.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.calendar_text_color_selector));
            this.Gravity = GravityFlags.Center;

            this.Click += OnSelected;
        }

        public DayViewModel DayViewModel
        {
            get => _dayViewModel;
            set
            {
                _dayViewModel = value;
                // The IsToday and SelectableDay assignments below each call RefreshDrawableState,
                // so the cell's look updates as soon as the model is set.
                Text = value.Title;
                Enabled = value.Enabled;
                IsToday = value.IsToday;
                SelectableDay = value.SelectableDay;
                // Accessibility services read the date in the long date pattern, not the bare day
                // number.
                ContentDescription = value.Date.ToString("D");
            }
        }

        public bool PostDate
        {
            get => _postDate;
            set
            {
                _postDate = value;
                RefreshDrawableState();
            }
        }

        public bool IsToday
        {
            get => _isToday;
            set
            {
                _isToday = value;
                RefreshDrawableState();
            }
        }

        public bool SelectableDay
        {
            get => _selectableDay;
            set 
            {
                _selectableDay = value;
                RefreshDrawableState();
            }
        }

        /// <summary>
        /// Passes this cell's DayViewModel to the command captured at construction.
        /// </summary>
        private void OnSelected(object sender, EventArgs args)
        {
            _selectedCommand.Execute(_dayViewModel);
        }

        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            // Three extra slots are reserved, one for each custom state that can be merged.
            int[] drawableState = base.OnCreateDrawableState(extraSpace + 3);

            // Flags are merged independently, so a day can be post date, today and selectable all
            // at once.
            if (PostDate)
            {
                View.MergeDrawableStates(drawableState, StatePostDate);
            }
            if (IsToday)
            {
                MergeDrawableStates(drawableState, StateToday);
            }
            if (SelectableDay)
            {
                MergeDrawableStates(drawableState, StateSelectableDay);
            }

            return drawableState;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // After the normal measure pass, the height is forced to equal the measured width,
            // which keeps the cell square.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            var width = MeasuredWidth;
            SetMeasuredDimension(width, width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking the handler on dispose stops the Click subscription from outliving the
                // view.
                this.Click -= OnSelected;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Lays out its children in child order as a grid of seven square columns and draws an optional
    /// divider at the top of each row.
    /// </summary>
    [Register("selvavan.droid.views.MonthLayout")]
    public class MonthLayout : ViewGroup
    {
        private const int DaysInAWeek = 7;

        private Drawable _divider;

        public Drawable Divider
        {
            get { return _divider; }
            set
            {
                _divider = value;
                Invalidate();
            }
        }

        public MonthLayout(Context context)
            : this(context, null)
        {
        }

        public MonthLayout(Context context, IAttributeSet attrs)
                : this(context, attrs, 0)
        {
        }

        public MonthLayout(Context context, IAttributeSet attrs, int defStyle)
                : base(context, attrs, defStyle)
        {
            // ViewGroups skip OnDraw by default. Clearing this flag lets the dividers be drawn.
            SetWillNotDraw(false);
            if (attrs != null)
            {
                var typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.MonthLayout);
                // The Divider setter also invalidates, so a drawable read from XML is drawn
                // without any extra call.
                Divider = typedArray.GetDrawable(Resource.Styleable.MonthLayout_dividerDrawable);
                typedArray.Recycle();
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The cell size is one seventh of the available width, truncated: a width of 1080
            // gives 154.
            var childWidth = (int)(MeasureSpec.GetSize(widthMeasureSpec) / (float)DaysInAWeek);

            MeasureChildren(MeasureSpec.MakeMeasureSpec(childWidth, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(childWidth, MeasureSpecMode.Exactly));
            
            // The height is ChildCount / 7 rows of that size plus one pixel. For example, 35
            // children at 154 give 154 * 5 + 1 = 771.
            SetMeasuredDimension(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(childWidth * (ChildCount / DaysInAWeek) + 1, MeasureSpecMode.Exactly));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // The cell size is recomputed from the actual bounds, and any remainder is left at the
            // right edge: 1080 - 154 * 7 leaves 2 pixels.
            var childWidth = (int)((r - l) / (float)DaysInAWeek);

            for (int i = 0; i < ChildCount; i++)
            {
                View child = GetChildAt(i);
                // For example, index 9 falls in column 2, row 1, spanning x 308 to 462 and y 154
                // to 308 with 154-pixel cells.
                int column = i % DaysInAWeek;
                int row = i / DaysInAWeek;
                int startX = column * childWidth;
                int endX = startX + childWidth;
                int startY = row * childWidth;
                int endY = startY + childWidth;
                child.Layout(startX, startY, endX, endY);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Without a divider or without children there is nothing to draw.
            if (Divider == null)
            {
                return;
            }

            var count = ChildCount;
            if (count == 0)
            {
                return;
            }

            // Stepping by seven visits the first child of each row. The divider is drawn from Left
            // to Right at that child's top, using the divider's intrinsic height.
            for (int i = 0; i < count; i += DaysInAWeek)
            {
                View child = GetChildAt(i);
                Divider.SetBounds(Left, child.Top, Right, child.Top +
                        Divider.IntrinsicHeight);
                Divider.Draw(canvas);
            }
        }
    }
}
