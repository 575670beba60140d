/*
 * Decorates a RecyclerView that uses a LinearLayoutManager with a divider drawable. The drawable
 * comes from the theme's list divider, a drawable resource or a given Drawable. GetItemOffsets
 * opens a gap one divider thick before each bound item, on top when vertical and on the left when
 * horizontal. OnDrawOver then paints the divider into those gaps for the visible children. The
 * flags decide whether the first visible child also gets a line and whether one is painted after
 * the last visible child.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.App;
using System;

namespace SelvaVan.Droid.UI.Views.Recycler.ItemDecorators
{
	/// <summary>
	/// Draws dividers between the items of a list, optionally also before the first and after the last item.
	/// It uses the system theme list divider, though what is drawn may be overridden
	/// with a custom drawable
	/// </summary>
	public class FirstLastDividerItemDecoration : RecyclerView.ItemDecoration
	{
		/// <summary>
		/// One Drawable instance is reused for every line. Its bounds are reset before each Draw.
		/// </summary>
		private Drawable _divider;
		private bool _showFirstDivider;
		private bool _showLastDivider;

		/// <summary>
		/// Resolves the divider from the application context's theme.
		/// </summary>
		public FirstLastDividerItemDecoration(bool showFirstDivider = false, bool showLastDivider = false) :
			this(Application.Context, showFirstDivider, showLastDivider)
		{
		}

		public FirstLastDividerItemDecoration(Context context, bool showFirstDivider = false, bool showLastDivider = false)
		{
			// Reads index 0 of the theme's android:listDivider attribute, then recycles the
			// TypedArray once the drawable is taken.
			int[] attrs = { Android.Resource.Attribute.ListDivider };
			var styledAttributes = context.ObtainStyledAttributes(attrs);
			_divider = styledAttributes.GetDrawable(0);
			_showFirstDivider = showFirstDivider;
			_showLastDivider = showLastDivider;

			styledAttributes.Recycle();
		}

		public FirstLastDividerItemDecoration(Context context, int dividerDrawableRes, bool showFirstDivider = false, bool showLastDivider = false) :
			this(ContextCompat.GetDrawable(context, dividerDrawableRes), showFirstDivider, showLastDivider)
		{
		}

		public FirstLastDividerItemDecoration(Drawable divider, bool showFirstDivider = false, bool showLastDivider = false)
		{
			_divider = divider;
			_showFirstDivider = showFirstDivider;
			_showLastDivider = showLastDivider;
		}

		public override void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
		{
			// A child whose adapter position maps to no view holder gets no gap.
			var childPosition = parent.GetChildAdapterPosition(view);
			var existing = parent.FindViewHolderForAdapterPosition(childPosition);

			if (existing == null)
			{
				return;
			}

			if (GetOrientation(parent) == LinearLayoutManager.Vertical)
			{
				// A 2-px-tall divider pushes every item down by 2 px, including the first,
				// whatever the flags say.
				outRect.Top = _divider.IntrinsicHeight;
			}
			else
			{
				outRect.Left = _divider.IntrinsicWidth;
			}
		}

		public override void OnDrawOver(Canvas canvas, RecyclerView parent, RecyclerView.State state)
		{
			int left = 0;
			int right = 0;
			int top = 0;
			int bottom = 0;
			int size;

			// A layout manager that is not a LinearLayoutManager throws here, before anything is
			// drawn.
			int orientation = GetOrientation(parent);
			int childCount = parent.ChildCount;

			if (orientation == LinearLayoutManager.Vertical)
			{
				// The cross-axis extent is fixed. A vertical divider spans the parent's width
				// minus its left and right padding.
				size = _divider.IntrinsicHeight;
				left = parent.PaddingLeft;
				right = parent.Width - parent.PaddingRight;
			}
			else
			{
				size = _divider.IntrinsicWidth;
				top = parent.PaddingTop;
				bottom = parent.Height - parent.PaddingBottom;
			}

			// The index is a visible-child index, not an adapter position. With the first flag
			// off, the topmost visible row gets no line even after scrolling.
			for (int i = _showFirstDivider ? 0 : 1; i < childCount; i++)
			{
				var child = parent.GetChildAt(i);
				var childPosition = parent.GetChildAdapterPosition(child);

				if (parent.FindViewHolderForAdapterPosition(childPosition) == null)
				{
					continue;
				}

				var layoutParams = child.LayoutParameters as RecyclerView.LayoutParams;

				if (orientation == LinearLayoutManager.Vertical)
				{
					// For child.Top 100, TopMargin 4 and size 2, the divider runs from 94 to 96.
					// That is the gap just above the margin.
					top = child.Top - layoutParams.TopMargin - size;
					bottom = child.Top - layoutParams.TopMargin;
				}
				else
				{
					left = child.Left - layoutParams.LeftMargin - size;
					right = child.Left - layoutParams.LeftMargin;
				}

				_divider.SetBounds(left, top, right, bottom);
				_divider.Draw(canvas);
			}

			// The childCount check avoids GetChildAt(-1) on an empty list. The line goes past the
			// last visible child's trailing margin and skips the view-holder check.
			if (_showLastDivider && childCount > 0)
			{
				var child = parent.GetChildAt(childCount - 1);
				var layoutParams = child.LayoutParameters as RecyclerView.LayoutParams;

				if (orientation == LinearLayoutManager.Vertical)
				{
					top = child.Bottom + layoutParams.BottomMargin;
					bottom = top + size;
				}
				else
				{
					left = child.Right + layoutParams.RightMargin;
					right = left + size;
				}

				_divider.SetBounds(left, top, right, bottom);
				_divider.Draw(canvas);
			}
		}

		/// <summary>
		/// Returns the manager's Vertical or Horizontal constant, or throws ArgumentException for
		/// other managers.
		/// </summary>
		private int GetOrientation(RecyclerView parent)
		{
			var layoutManager = parent.GetLayoutManager() as LinearLayoutManager;
			if (layoutManager == null)
			{
				throw new ArgumentException("FirstLastDividerItemDecoration can only be used with a LinearLayoutManager.");
			}

			return layoutManager.Orientation;
		}
	}
}
