/*
 * Adds spacing around the cells of a grid RecyclerView. In a two-column grid, outer edges get a
 * full spacing and each side of the gap between cells gets half, so neighbouring cells end up one
 * full spacing apart.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Droid;

namespace SelvaVan.Droid.Views.Recycler
{
    public class GridSpacingItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _spacing;
        private readonly int _halfSpacing;

        /// <summary>
        /// The default spacing is the grid_spacing dimension, in pixels.
        /// </summary>
        public GridSpacingItemDecoration() : this(Application.Context.Resources.GetDimensionPixelSize(Resource.Dimension.grid_spacing))
        {
        }

        public GridSpacingItemDecoration(int spacing)
        {
            _spacing = spacing;
            // Integer division: a spacing of 15 gives 7.
            _halfSpacing = spacing / 2;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // SpanIndex is the cell's column; this cast needs a GridLayoutManager.
            int position = ((GridLayoutManager.LayoutParams)view.LayoutParameters).SpanIndex;

            // Adapter positions 0 and 1, the first row when there are two columns, get the full
            // top spacing.
            if (parent.GetChildAdapterPosition(view) < 2)
            {
                outRect.Top = _spacing;
            }
            else
            {
                outRect.Top = _halfSpacing;
            }

            // Example, spacing 16: the column 0 cell gets 16 left and 8 right, the next cell 8
            // left and 16 right, leaving a 16 gap between them.
            if (position == 0)
            { 
                outRect.Left = _spacing;
                outRect.Right = _halfSpacing;
            }
            else
            {
                outRect.Right = _spacing;
                outRect.Left = _halfSpacing;
            }
        }
    }
}
