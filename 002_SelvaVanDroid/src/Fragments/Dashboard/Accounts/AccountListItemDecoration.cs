/*
 * Adds spacing around the account list rows and paints a background behind the swipeable row.
 * GetItemOffsets uses the adapter's header flag, item count and SwipeAreaPosition to choose
 * margins. Rows at the edge of a group get the full margin and inner rows a quarter, so
 * neighbouring rows end up half a margin apart. OnDraw runs beneath the items and fills each
 * swipeable row's decorated bounds with a secondary colour.
 */
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Utilities;
using SelvaVan.Droid.Views.Recycler;
using Android.Graphics;
using Android.Views;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    internal class AccountListItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Paint _accountItemBgPaint;
        private readonly Paint _swipeItemBgPaint;
        /// <summary>
        /// Reused on every draw so that OnDraw does not allocate per frame.
        /// </summary>
        private readonly Rect _drawRect;
        private readonly int _marginFull;
        private readonly int _marginHalf;
        private readonly int _marginQuarter;
        private readonly bool _isTablet;

        public AccountListItemDecoration(Android.Content.Context context)
        {

            _accountItemBgPaint = new Paint();
            _accountItemBgPaint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.BackgroundContent));

            _swipeItemBgPaint = new Paint();
            _swipeItemBgPaint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.UISecondaryColor2));

            _drawRect = new Rect();
            // Margins come from 8dp with integer division: if 8dp is 24px, the half margin is 12px
            // and the quarter is 6px.
            _marginFull = ViewUtilities.DpToPx(8);
            _marginHalf = _marginFull / 2;
            _marginQuarter = _marginFull / 4;
            _isTablet = context.Resources.GetBoolean(Resource.Boolean.isTablet);
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // The view with the SwipeArea id gets no offsets at all.
            if (view.Id == Resource.Id.SwipeArea)
                return;

            var holder = parent.GetChildViewHolder(view);
            if (holder.ItemViewType == Resource.Layout.template_swipeable)
            {
                // On tablets the swipeable row gets margins on all four sides; on phones only top
                // and bottom, so it spans the full width.
                if (_isTablet)
                {
                    outRect.Left = _marginFull;
                    outRect.Right = _marginFull;
                    outRect.Top = _marginHalf;
                    outRect.Bottom = _marginHalf;
                }
                else
                {
                    outRect.Top = _marginFull;
                    outRect.Bottom = _marginFull;
                }

            }
            else
            {
                var adapter = parent.GetAdapter() as AccountListAdapter;
                var swipeArea = adapter.SwipeAreaPosition;

                // Full top margin for the first row after the optional header and for the row just
                // after the swipe area; every other row gets a quarter.
                if (holder.AdapterPosition == (adapter.ShouldShowHeader ? 1 : 0) || holder.AdapterPosition - 1 == swipeArea)
                {
                    outRect.Top = _marginFull;
                }
                else
                {
                    outRect.Top = _marginQuarter;
                }

                // Full bottom margin for the last row and for the row just before the swipe area,
                // closing each group of accounts.
                if (holder.AdapterPosition == (adapter.ItemCount - 1) || holder.AdapterPosition + 1 == swipeArea)
                {
                    outRect.Bottom = _marginFull;
                }
                else
                {
                    outRect.Bottom = _marginQuarter;
                }

                outRect.Left = _marginFull;
                outRect.Right = _marginFull;
            }
        }

        private int GetSwipeableAreaIndex(RecyclerView parent)
        {
            var adapter = parent.GetAdapter() as AldevoRecyclerAdapter;
            if (adapter.ItemsSource == null)
            {
                return 0;
            }

            var count = 0;
            foreach (var item in adapter.ItemsSource)
            {
                if (item is AccountListViewModel.SwipableAreaViewModel)
                {
                    break;
                }

                count++;
            }

            return adapter.ShouldShowHeader ? (count + 1) : count;
        }


        public override void OnDraw(Android.Graphics.Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            var childCount = parent.ChildCount;

            // Only swipeable rows get a background; all other rows show the list's own background.
            for (var i = 0; i < childCount; i++)
            {
                var view = parent.GetChildAt(i);
                var holderType = parent.GetChildViewHolder(view).ItemViewType;

                if (holderType == Resource.Layout.template_swipeable)
                {
                    DrawSwipeableBackground(cValue, parent, view);
                }
            }
        }

        private void DrawSwipeableBackground(Canvas canvas, RecyclerView parent, View swipeableView)
        {
            var manager = parent.GetLayoutManager();
            // Decorated bounds include the offsets from GetItemOffsets, so the colour also fills
            // the margins around the row.
            _drawRect.Top = manager.GetDecoratedTop(swipeableView);
            _drawRect.Bottom = manager.GetDecoratedBottom(swipeableView);
            _drawRect.Left = manager.GetDecoratedLeft(swipeableView);
            _drawRect.Right = manager.GetDecoratedRight(swipeableView);

            canvas.DrawRect(_drawRect, _swipeItemBgPaint);
        }

    }
}
