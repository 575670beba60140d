/*
 * Adds vertical spacing to the items of a linear RecyclerView: half a spacing above and below each
 * item, so neighbours end up a full spacing apart, and a full spacing at the top and bottom ends
 * of the list where enabled. Left and right offsets are left unchanged.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace SelvaVan.Droid.Views.Recycler
{
    public class LinearSpacingItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _spacing;
        private readonly int _halfSpacing;

        private readonly bool _applyFirstItemSpacing;
        private readonly bool _applyLastItemSpacing;

        /// <summary>
        /// Both end spacings are on by default, sized by the grid_spacing dimension.
        /// </summary>
        public LinearSpacingItemDecoration() : this(Application.Context.Resources.GetDimensionPixelSize(Resource.Dimension.grid_spacing), true, true)
        {
        }

        public LinearSpacingItemDecoration(int spacing, bool applyFirstItemSpacing = true, bool applyLastItemSpacing = true)
        {
            _spacing = spacing;
            _halfSpacing = spacing / 2;

            _applyFirstItemSpacing = applyFirstItemSpacing;
            _applyLastItemSpacing = applyLastItemSpacing;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildAdapterPosition(view);
            int count = parent.GetAdapter().ItemCount;

            // The first branch wins when one item is both first and last, so a single item gets a
            // full top spacing but only half at the bottom.
            if (position == 0 && _applyFirstItemSpacing)
            {
                outRect.Top = _spacing;
                outRect.Bottom = _halfSpacing;
            }
            else if (position == count - 1 && _applyLastItemSpacing)
            {
                outRect.Top = _halfSpacing;
                outRect.Bottom = _spacing;
            }
            else
            {
                outRect.Top = _halfSpacing;
                outRect.Bottom = _halfSpacing;
            }
        }
    }
}
