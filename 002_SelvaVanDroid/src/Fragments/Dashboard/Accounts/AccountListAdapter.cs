using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Utilities;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Binding.ExtensionMethods;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    /// <summary>
    /// An Adapter to handle the data presentation for the Accounts List. This Adapter handles Reordering of the items
    /// in the List, adding a placeholder that handles the loading states (Several Loading Rows) 
    /// </summary>
    public class AccountListAdapter : 
        AldevoRecyclerAdapter, 
        IOnStartDragListener
    {
        private readonly IList _loadingItems;
        private readonly bool _isTablet;
        private ItemTouchHelper touchHelper;
        private IListItemMove itemMoveDelegate;
        private bool _isLoading;
        private bool _dragging;
        private object _swipeArea;

        public AccountListAdapter()
        {
            _isTablet = Android.App.Application.Context.Resources.GetBoolean(Resource.Boolean.isTablet);
            // The four placeholder rows use fixed, different left and right widths so the loading
            // state looks like varied account rows rather than identical bars.
            _loadingItems = new List<RowViewModel>
            {
                new AccountLoadingRowViewModel(ViewUtilities.DpToPx(128f), ViewUtilities.DpToPx(75f)),
                new AccountLoadingRowViewModel(ViewUtilities.DpToPx(121f), ViewUtilities.DpToPx(114f)),
                new AccountLoadingRowViewModel(ViewUtilities.DpToPx(98f), ViewUtilities.DpToPx(79f)),
                new AccountLoadingRowViewModel(ViewUtilities.DpToPx(123f), ViewUtilities.DpToPx(99f))
            };
        }

        /// <summary>
        /// Setting this always refreshes the whole list, because ItemCount and GetItem switch
        /// between placeholder rows and real data.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                NotifyDataSetChanged();
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = base.OnCreateViewHolder(parent, viewType);
            // The swipe area item view is cast to ViewPager here, so template_swipeable must
            // inflate a ViewPager at its root. Tablets get no page margin.
            if (viewType == Resource.Layout.template_swipeable && !_isTablet)
                // Add a small margin between each item on the viewpager
                ((ViewPager)holder.ItemView).PageMargin = ViewUtilities.DpToPx(8f);

            if (viewType == Resource.Layout.template_account)
            {
                // Only account rows get the long-click drag trigger. Marking them non-recyclable
                // keeps each holder bound to the listener created for it.
                var touchHelper = new AccountsTouchListenerHelper(holder, this);
                holder.ItemView.SetOnLongClickListener(touchHelper);
                holder.IsRecyclable = false;
            }
            return holder;
        }

        public override int ItemCount
        {
            get
            {
                if (IsLoading)
                {
                    // While loading, the header (if shown) stays at position 0 and the
                    // placeholders follow it. Real items and the swipe area are not counted.
                    return ShouldShowHeader ? _loadingItems.Count + 1 : _loadingItems.Count;
                }

                // The swipe area adds one extra adapter position that is not in ItemsSource.
                return base.ItemCount + (SwipeArea == null ? 0 : 1);
            }
        }

        public override object GetItem(int position)
        {
            if (IsLoading)
            {
                if (ShouldShowHeader)
                {
                    // Position 0 is the header and comes from the base adapter. Placeholder rows
                    // start at position 1, so index 0 of the list is used at position 1.
                    return position == 0 ? base.GetItem(position) : _loadingItems[position - 1];
                }

                return _loadingItems[position];
            }

            if (SwipeArea != null)
            {
                // Adapter positions after the swipe area are shifted down by one to reach the base
                // adapter position. For example, with the swipe area at 4, position 5 maps to 4.
                var pos = SwipeAreaPosition;
                if (position == pos)
                    return SwipeArea;

                // When we do the custom item split, we want to skip over the item view model with the key to split
                // the UI
                if (position > pos)
                    position--;

            }
            return base.GetItem(position);
        }

        public int SwipeAreaPosition
        {
            get
            {
                // The swipe area goes after at most four items on handsets and after all items on
                // tablets. The offset of one accounts for a header. For example, with a header and
                // 6 items on a handset, this gives 5. With 3 items and no header, it gives 3.
                var aux = (ShouldShowHeader ? 1 : 0);
                if (ItemsSource == null)
                {
                    return aux;
                }

                var count = ItemsSource.Count();
                if (count == 0)
                {
                    return aux;
                }
                else if (_isTablet || count < 4)
                {
                    return count + aux;
                }

                return 4 + aux;
            }
        }

        public override void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
        {
            // Collection changes are ignored while dragging, because Swap writes to ItemsSource
            // and a full refresh would cancel the drag animation. OnItemMoved refreshes once the
            // drop is done.
            if (_dragging)
                return;
            base.NotifyDataSetChanged(e);
        }

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            var i = fromPosition;
            var k = toPosition;

            // Positions in the list are the adapter positions, need to turn them into ViewModel indexes
            var swipePosition = SwipeAreaPosition;
            // Both positions are mapped the same way as in GetItem: first past the swipe area (when
            // there is one), then past the header.
            if (SwipeArea != null && i > swipePosition)
                i -= 1;
            if (SwipeArea != null && k > swipePosition)
                k -= 1;

            // Position in the adapter takes into account the header (if any) on the list, viewmodel indexes don't
            if (ShouldShowHeader)
            {
                i -= 1;
                k -= 1;
            }

            // Swap ignores negative indexes, so a move involving the header row changes no data
            // but still animates.
            Swap(i, k);
            NotifyItemMoved(fromPosition, toPosition);
            return true;
        }

        /// <summary>
        /// A method for swapping data on the list
        /// </summary>
        public void Swap(int i, int k)
        {
            // ItemsSource must be an IList that allows writes. Indexes at or above its count are
            // not checked.
            if (i >= 0 && k >= 0)
            {
                var list = ItemsSource as IList;
                var item = list[i]; // Save a reference to the first element from the data source
                list[i] = list[k];
                list[k] = item;
            }
        }

        public void OnItemMoved()
        {
            // The flag is cleared before the refresh so that NotifyDataSetChanged is not
            // suppressed.
            _dragging = false;
            itemMoveDelegate?.OnItemMoved();
            NotifyDataSetChanged();
        }

        public void SetItemTouchHelper(ItemTouchHelper helper)
        {
            touchHelper = helper;
        }

        public void SetItemMoveDelegate(IListItemMove moveDelegate)
        {
            itemMoveDelegate = moveDelegate;
        }

        public void OnStartDrag(RecyclerView.ViewHolder viewHolder)
        {
            // The flag is set before the drag starts, so collection changes raised during the drag
            // are already ignored.
            _dragging = true;
            touchHelper?.StartDrag(viewHolder);
        }

        public object SwipeArea
        {
            get { return _swipeArea; }
            set
            {
                // Setting this always refreshes the list, because the swipe area changes ItemCount
                // and shifts positions.
                _swipeArea = value;
                NotifyDataSetChanged();
            }
        }

        public class AccountLoadingRowViewModel : RowViewModel
        {
            /// <summary>
            /// The placeholder widths are in pixels.
            /// </summary>
            public AccountLoadingRowViewModel(int leftWidth, int rightWidth) : base(true, false)
            {
                LeftWidth = leftWidth;
                RightWidth = rightWidth;
            }

            public int LeftWidth { get; set; }
            public int RightWidth { get; set; }
        }

        
    }
}
