using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Support.V4.Content;

namespace SelvaVan.Droid.UI.Views.Recycler.ItemDecorators
{
    /// <summary>
    /// Draws a divider below an item only when both that item and the next laid-out child have the
    /// view id _contentId. Runs of same-id rows get dividers between them, and the last row of a
    /// run gets none.
    /// </summary>
    public class SectionDividerItemDecoration : RecyclerView.ItemDecoration
	{
		private readonly Drawable _dividerDrawable;
		private readonly int _contentId;

		public SectionDividerItemDecoration(Context context, int drawableRes, int contentId)
		{
			_dividerDrawable = ContextCompat.GetDrawable(context, drawableRes);
			_contentId = contentId;
		}

		public override void OnDrawOver(Canvas canvas, RecyclerView parent, RecyclerView.State state)
		{
			for (var i = 0; i < parent.ChildCount; i++)
			{
				var child = parent.GetChildAt(i);
				// Uses the layout index rather than the adapter position, so the check compares
				// children that are currently adjacent on screen.
				var positionInLayout = i;

				if (ShouldDrawDivider(child, parent, positionInLayout))
				{
					var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

					// the min's for divider are the horizontal bounds of the child
					// apply padding and margins as necessary
					var dividerMinX = child.PaddingLeft + layoutParams.LeftMargin;
					var dividerMaxX = parent.Width - child.PaddingRight - layoutParams.RightMargin;

					// the max's for divider are the vertical bounds of the child
					// apply padding and margins as necessary
					var dividerMinY = child.Bottom + layoutParams.BottomMargin;
					var dividerMaxY = dividerMinY + _dividerDrawable.IntrinsicHeight;

					_dividerDrawable.SetBounds(dividerMinX, dividerMinY, dividerMaxX, dividerMaxY);
					_dividerDrawable.Draw(canvas);
				}
			}
		}

		private bool ShouldDrawDivider(View child, RecyclerView parent, int positionInLayout)
		{
			var indexSectionId = child?.Id ?? 0;
			// Past the last child GetChildAt returns null, which maps to 0, so the last visible
			// child never gets a divider unless _contentId is 0.
			var nextSectionId = parent.GetChildAt(positionInLayout + 1)?.Id ?? 0;

			// draw a divider as long as the content ids are the same
			// this will show multiple contiguous items of the same content id with dividers
			return indexSectionId == _contentId && nextSectionId == _contentId;
		}
	}
}
