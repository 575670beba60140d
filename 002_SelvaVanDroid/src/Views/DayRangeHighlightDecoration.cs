/*
 * Draws a selected date range over a list of month grids: rounded bars behind the days, with start
 * and end drawables on top, animated on each new selection. Setting SelectedIndexRange zeroes
 * three animated values, posts a measure of the total bar length, and starts an AnimatorSet that
 * drives those values through Java-exported setters, each of which posts a redraw. OnDraw picks
 * one case per visible month row, lays each bar segment out in the shared _drawRect, and spends a
 * length budget in draw order, so a partial PercentHighlighted shows the bar growing from the
 * start date.
 */
using Android.Animation;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Java.Interop;
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Views
{
    public class DayRangeHighlightDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// Timings in milliseconds: the bar sweep starts HighlightAnimationDelay after the start
        /// drawable begins growing, the end drawable starts PostDateSelectionAnimationDelay after
        /// it, and both drawables scale over DateSelectionScaleAnimationDuration.
        /// </summary>
        private const int HighlightAnimationDuration = 500;
        private const int HighlightAnimationDelay = 100;
        private const int DateSelectionScaleAnimationDuration = 400;
        private const int PostDateSelectionAnimationDelay = 300;
        /// <summary>
        /// Pixel insets: HorizontalHighlightPadding trims the top and bottom of every bar and
        /// insets the date drawables on all sides, while VertialHighlightPadding pulls a bar's ends
        /// past the inner edges of the start and end cells, so the bar reaches under the drawables
        /// drawn afterwards.
        /// </summary>
        private const int HorizontalHighlightPadding = 16;
        private const int VertialHighlightPadding = 24;
        private RecyclerView _recycler;
        private Paint _highlightPaint;
        private Animator _selectionAnimator;
        /// <summary>
        /// _drawRect and _highlightPath are scratch objects reused for every segment, so each
        /// segment must be drawn before the next one overwrites them.
        /// </summary>
        private Rect _drawRect;
        private Path _highlightPath;
        private Drawable _withdrawDateDrawable;
        private Drawable _postDateDrawable;
        private CalendarViewModel.DateIndexRange _selectedIndexRange;

        /// <summary>
        /// These start at 1 so that, before any selection animates, bars and drawables draw at full
        /// extent.
        /// </summary>
        private float _percentHighlighted = 1.0f;
        private float _withdrawDrawableScale = 1.0f;
        private float _postDrawableScale = 1.0f;
        /// <summary>
        /// The overshoot interpolator lets the drawable scales run past 1 before settling, which
        /// ScaleRect turns into a brief growth beyond the cell inset.
        /// </summary>
        private static readonly ITimeInterpolator Decelerate = new DecelerateInterpolator(0.6f);
        private static readonly ITimeInterpolator Overshoot = new OvershootInterpolator(0.7f);

        /// <summary>
        /// _maxHighlightWidth is the full bar length for the current range;
        /// _remainingHighlightWidth is the part of that budget still unspent in the current OnDraw
        /// pass.
        /// </summary>
        private int _maxHighlightWidth;
        private int _remainingHighlightWidth;

        public DayRangeHighlightDecoration(RecyclerView recycler, int startDateBackground, int endDateBackground)
        {
            // A zero resource id for either drawable makes both fall back to the default start and
            // end vectors, so the two always come from one set.
            if(startDateBackground == 0 || endDateBackground == 0)
            {
                startDateBackground = Resource.Drawable.range_start_vector;
                endDateBackground = Resource.Drawable.range_end_vector;
            }
            _recycler = recycler;
            _highlightPaint = new Paint {Color = new Color(ContextCompat.GetColor(recycler.Context, Resource.Color.colorBackgroundMedium))};
            _drawRect = new Rect();
            _highlightPath = new Path();
            _withdrawDateDrawable = ContextCompat.GetDrawable(recycler.Context, startDateBackground);
            _postDateDrawable = ContextCompat.GetDrawable(recycler.Context, endDateBackground);
        }

        public CalendarViewModel.DateIndexRange SelectedIndexRange
        {
            get { return _selectedIndexRange; }
            set
            {
                // Cancelling first stops an earlier animation from writing its values over the
                // reset below.
                _selectionAnimator?.Cancel();
                _selectedIndexRange = value;
                // Zeroing all three hides the drawables and the bar until the new animation grows
                // them; each setter also requests a redraw.
                WithdrawDrawbleScale = 0;
                PostDrawableScale = 0;
                PercentHighlighted = 0;

                // The length is computed in a posted action so that it reads the recycler's width
                // after pending layout; invalidating the decorations then redraws with the new
                // budget.
                _recycler.Post(() =>
                {
                    _maxHighlightWidth = CalculateMaxHighlightWidth(value);
                    _recycler.InvalidateItemDecorations();
                });

                AnimatorSet daySelectionAnimatorSet = new AnimatorSet();
                // The property names resolve to the Java-exported setters below, such as
                // setWithdrawDrawableScale, which is how the animator reaches this object.
                ObjectAnimator withdrawDraableScaleAnimator = ObjectAnimator.OfFloat(this, "WithdrawDrawableScale", 0, 1);
                withdrawDraableScaleAnimator.SetDuration(DateSelectionScaleAnimationDuration);
                withdrawDraableScaleAnimator.SetInterpolator(Overshoot);

                // A single-day range (same month and day index) only grows the start drawable; the
                // bar budget and the end scale stay at 0, and the set starts at once instead of
                // being posted.
                if (value.StartIndex.MonthIndex == value.EndIndex.MonthIndex && value.StartIndex.DayIndex == value.EndIndex.DayIndex)
                {
                    daySelectionAnimatorSet.Play(withdrawDraableScaleAnimator);
                    daySelectionAnimatorSet.Start();
                    _selectionAnimator = daySelectionAnimatorSet;
                    return;
                }

                ObjectAnimator postDrawableScaleAnimator = ObjectAnimator.OfFloat(this, "PostDrawableScale", 0, 1);
                postDrawableScaleAnimator.SetDuration(DateSelectionScaleAnimationDuration);
                postDrawableScaleAnimator.SetInterpolator(Overshoot);

                ObjectAnimator animate = ObjectAnimator.OfFloat(this, "PercentHighlighted", 0, 1);
                animate.SetDuration(HighlightAnimationDuration);
                animate.SetInterpolator(Decelerate);

                // Timeline: the start drawable grows from 0 to 400 ms, the bar sweeps from 100 to
                // 600 ms, and the end drawable grows from 300 to 700 ms.
                daySelectionAnimatorSet.Play(withdrawDraableScaleAnimator);
                daySelectionAnimatorSet.Play(animate).After(HighlightAnimationDelay);
                daySelectionAnimatorSet.Play(postDrawableScaleAnimator).After(PostDateSelectionAnimationDelay);

                // this needs to run after the end index has been laid out
                _recycler.Post(() => { daySelectionAnimatorSet.Start(); });

                // Kept so that the next assignment can cancel it, even while its start is still
                // waiting in the posted action.
                _selectionAnimator = daySelectionAnimatorSet;
            }
        }

        public float PercentHighlighted
        {
            // Export gives each getter and setter a Java name that ObjectAnimator finds by
            // reflection; each set schedules a recycler redraw on the next animation frame, so the
            // decoration is drawn with the new value.
            [Export("getPercentHighlighted")]
            get { return _percentHighlighted; }
            [Export("setPercentHighlighted")]
            set
            {
                _percentHighlighted = value;
                _recycler.PostInvalidateOnAnimation();
            }
        }

        /// <summary>
        /// Animators address this value as WithdrawDrawableScale through the exported Java methods,
        /// while C# code uses WithdrawDrawbleScale; both reach the same field.
        /// </summary>
        public float WithdrawDrawbleScale
        {
            [Export("getWithdrawDrawableScale")]
            get { return _withdrawDrawableScale; }
            [Export("setWithdrawDrawableScale")]
            set
            {
                _withdrawDrawableScale = value;
                _recycler.PostInvalidateOnAnimation();
            }
        }

        public float PostDrawableScale
        {
            [Export("getPostDrawableScale")]
            get { return _postDrawableScale; }
            [Export("setPostDrawableScale")]
            set
            {
                _postDrawableScale = value;
                _recycler.PostInvalidateOnAnimation();
            }
        }

        public override void OnDraw(Canvas cValue, RecyclerView parent, RecyclerView.State state)
        {
            int startMonthIndex = SelectedIndexRange.StartIndex.MonthIndex;
            int startDayIndex = SelectedIndexRange.StartIndex.DayIndex;

            int endMonthIndex = SelectedIndexRange.EndIndex.MonthIndex;
            int endDayIndex = SelectedIndexRange.EndIndex.DayIndex;

            // The budget is recomputed from the animated fraction on every pass; for example, a
            // 300-pixel range at PercentHighlighted 0.5 gives 150 pixels to share among the
            // segments drawn below, in child order.
            _remainingHighlightWidth = (int)(_maxHighlightWidth * PercentHighlighted);

            for (int i = 0; i < parent.ChildCount; i++)
            {
                View view = parent.GetChildAt(i);
                // Children are treated as month rows, and each row's adapter position is compared
                // with the range's month indexes to pick one drawing case; months outside the
                // range draw nothing.
                MonthViewHolder monthViewHolder = parent.GetChildViewHolder(view) as MonthViewHolder;
                if (monthViewHolder.AdapterPosition == startMonthIndex && monthViewHolder.AdapterPosition == endMonthIndex)
                {
                    DrawSameMonthHighlight(startDayIndex, endDayIndex, cValue, parent, view, monthViewHolder.Month);
                    continue;
                }

                // For multi-month ranges, the first month highlights from the start day to its
                // end, middle months are highlighted in full, and the last month from its
                // beginning to the end day.
                if (monthViewHolder.AdapterPosition == startMonthIndex && endMonthIndex > startMonthIndex)
                {
                    DrawStartMonthHighlight(startDayIndex, cValue, parent, view, monthViewHolder.Month);
                    continue;
                }

                if (monthViewHolder.AdapterPosition > startMonthIndex && monthViewHolder.AdapterPosition < endMonthIndex)
                {
                    DrawMiddleMonthHighlight(cValue, parent, view, monthViewHolder.Month);
                    continue;
                }

                if (monthViewHolder.AdapterPosition == endMonthIndex && endMonthIndex > startMonthIndex)
                {
                    DrawEndMonthHighlight(endDayIndex, cValue, parent, view, monthViewHolder.Month);
                    continue;
                }
            }
        }

        /// <summary>
        /// Highlights a range whose start and end fall in the same month; nothing is drawn when
        /// either day index has no child cell in the grid.
        /// </summary>
        private void DrawSameMonthHighlight(int startDay, int endDay, Canvas canvas, RecyclerView parent, View monthView, MonthLayout daysGrid)
        {
            if (daysGrid.ChildCount <= startDay || daysGrid.ChildCount <= endDay)
            {
                return;
            }
            View startDayView = daysGrid.GetChildAt(startDay);
            View endDayView = daysGrid.GetChildAt(endDay);

            // When both days are in one row of seven, a single bar runs from inside the start cell
            // to inside the end cell.
            if (IsSameWeek(startDay, endDay))
            {
                _drawRect.Top = monthView.Top + daysGrid.Top + startDayView.Top + HorizontalHighlightPadding;
                _drawRect.Bottom = _drawRect.Top + startDayView.Height - (2 * HorizontalHighlightPadding);
                _drawRect.Left = startDayView.Right - VertialHighlightPadding;
                _drawRect.Right = endDayView.Left + VertialHighlightPadding;
                DrawHighlightIfSpaceAvailable(canvas);

                DrawWithdrawPostDateBackgrounds(canvas, monthView, daysGrid);
                return;
            }

            // Across rows, the start row runs from the start cell to the list's right edge, full
            // rows follow, and the end row runs from the left edge to the end cell.
            _drawRect.Top = monthView.Top + daysGrid.Top + startDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + startDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = startDayView.Right - VertialHighlightPadding;
            _drawRect.Right = parent.Right;
            DrawHighlightIfSpaceAvailable(canvas);

            // Walks the first index of each row below endDay, skipping the start and end rows and
            // the rows above the start. For example, with start 3 and end 17: i=0 shares row 0
            // with the start, i=7 draws row 1 in full, i=14 shares row 2 with the end, and the
            // loop stops at 21.
            for (int i = 0; i < endDay; i += 7)
            {
                if (IsSameWeek(i, startDay) || IsSameWeek(i, endDay) || i < startDay)
                {
                    continue;
                }

                View weekView = daysGrid.GetChildAt(i);
                _drawRect.Top = monthView.Top + daysGrid.Top + weekView.Top + HorizontalHighlightPadding;
                _drawRect.Bottom = _drawRect.Top + weekView.Height - (2 * HorizontalHighlightPadding);
                _drawRect.Left = parent.Left;
                _drawRect.Right = parent.Right;
                DrawHighlightIfSpaceAvailable(canvas);
            }

            _drawRect.Top = monthView.Top + daysGrid.Top + endDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + endDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = parent.Left;
            _drawRect.Right = endDayView.Left + VertialHighlightPadding;
            DrawHighlightIfSpaceAvailable(canvas);

            // The drawables go last so that they sit over the bar ends.
            DrawWithdrawPostDateBackgrounds(canvas, monthView, daysGrid);
        }

        /// <summary>
        /// Draws both date drawables in one month grid, each inset by HorizontalHighlightPadding
        /// inside its cell and shrunk toward the centre by its animated scale. For a single-day
        /// range both land on the same cell, with the end drawable at scale 0.
        /// </summary>
        private void DrawWithdrawPostDateBackgrounds(Canvas canvas, View monthView, MonthLayout daysGrid)
        {
            View startDayView = daysGrid.GetChildAt(SelectedIndexRange.StartIndex.DayIndex);
            _drawRect.Top = monthView.Top + daysGrid.Top + startDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + startDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = startDayView.Left + HorizontalHighlightPadding;
            _drawRect.Right = startDayView.Right - HorizontalHighlightPadding;
            ScaleRect(_drawRect, WithdrawDrawbleScale);

            _withdrawDateDrawable.Bounds = _drawRect;
            _withdrawDateDrawable.Draw(canvas);

            View endDayView = daysGrid.GetChildAt(SelectedIndexRange.EndIndex.DayIndex);
            _drawRect.Top = monthView.Top + daysGrid.Top + endDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + endDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = endDayView.Left + HorizontalHighlightPadding;
            _drawRect.Right = endDayView.Right - HorizontalHighlightPadding;
            ScaleRect(_drawRect, PostDrawableScale);


            _postDateDrawable.Bounds = _drawRect;
            _postDateDrawable.Draw(canvas);
        }

        /// <summary>
        /// First month of a multi-month range: the start row from the start cell rightward, every
        /// later row of the grid in full, then the start drawable.
        /// </summary>
        private void DrawStartMonthHighlight(int startDay, Canvas canvas, RecyclerView parent, View monthView, MonthLayout daysGrid)
        {
            if (daysGrid.ChildCount <= startDay)
            {
                return;
            }

            View startDayView = daysGrid.GetChildAt(startDay);
            _drawRect.Top = monthView.Top + daysGrid.Top + startDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + startDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = startDayView.Right - VertialHighlightPadding;
            _drawRect.Right = parent.Right;
            DrawHighlightIfSpaceAvailable(canvas);

            for (int i = 0; i < daysGrid.ChildCount; i += 7)
            {
                if (IsSameWeek(i, startDay) || i < startDay)
                {
                    continue;
                }

                View weekView = daysGrid.GetChildAt(i);

                _drawRect.Top = monthView.Top + daysGrid.Top + weekView.Top + HorizontalHighlightPadding;
                _drawRect.Bottom = _drawRect.Top + weekView.Height - (2 * HorizontalHighlightPadding);
                _drawRect.Left = parent.Left;
                _drawRect.Right = parent.Right;
                DrawHighlightIfSpaceAvailable(canvas);
            }

            // The cell at the range's start day index receives the start drawable, scaled by
            // WithdrawDrawbleScale.
            View endDayView = daysGrid.GetChildAt(SelectedIndexRange.StartIndex.DayIndex);
            _drawRect.Top = monthView.Top + daysGrid.Top + endDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + endDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = endDayView.Left + HorizontalHighlightPadding;
            _drawRect.Right = endDayView.Right - HorizontalHighlightPadding;
            ScaleRect(_drawRect, WithdrawDrawbleScale);

            _withdrawDateDrawable.Bounds = _drawRect;
            _withdrawDateDrawable.Draw(canvas);
        }

        /// <summary>
        /// For months strictly inside the range, every row, found at indexes 0, 7, 14 and so on,
        /// gets a full-width bar.
        /// </summary>
        private void DrawMiddleMonthHighlight(Canvas canvas, RecyclerView parent, View monthView, MonthLayout daysGrid)
        {
            for (int i = 0; i < daysGrid.ChildCount; i += 7)
            {
                View weekView = daysGrid.GetChildAt(i);
                _drawRect.Top = monthView.Top + daysGrid.Top + weekView.Top + HorizontalHighlightPadding;
                _drawRect.Bottom = _drawRect.Top + weekView.Height - (2 * HorizontalHighlightPadding);
                _drawRect.Left = parent.Left;
                _drawRect.Right = parent.Right;
                DrawHighlightIfSpaceAvailable(canvas);
            }
        }

        /// <summary>
        /// Last month of a multi-month range: full bars for the rows above the end day's row, a bar
        /// from the left edge to inside the end cell, then the end drawable.
        /// </summary>
        private void DrawEndMonthHighlight(int endDay, Canvas canvas, RecyclerView parent, View monthView, MonthLayout daysGrid)
        {
            if (daysGrid.ChildCount <= endDay)
            {
                return;
            }

            View endDayView = daysGrid.GetChildAt(endDay);
            // Only indexes below endDay can start a row that comes before its row; the end day's
            // own row is skipped here and drawn partially after the loop.
            for (int i = 0; i < endDay; i += 7)
            {
                if (IsSameWeek(i, endDay))
                {
                    continue;
                }

                View weekView = daysGrid.GetChildAt(i);

                _drawRect.Top = monthView.Top + daysGrid.Top + weekView.Top + HorizontalHighlightPadding;
                _drawRect.Bottom = _drawRect.Top + weekView.Height - (2 * HorizontalHighlightPadding);
                _drawRect.Left = parent.Left;
                _drawRect.Right = parent.Right;
                DrawHighlightIfSpaceAvailable(canvas);
            }

            _drawRect.Top = monthView.Top + daysGrid.Top + endDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + endDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = parent.Left;
            _drawRect.Right = endDayView.Left + VertialHighlightPadding;
            DrawHighlightIfSpaceAvailable(canvas);

            // The cell at the range's end day index receives the end drawable.
            View startDayView = daysGrid.GetChildAt(SelectedIndexRange.EndIndex.DayIndex);
            _drawRect.Top = monthView.Top + daysGrid.Top + startDayView.Top + HorizontalHighlightPadding;
            _drawRect.Bottom = _drawRect.Top + startDayView.Height - (2 * HorizontalHighlightPadding);
            _drawRect.Left = startDayView.Left + HorizontalHighlightPadding;
            _drawRect.Right = startDayView.Right - HorizontalHighlightPadding;
            ScaleRect(_drawRect, PostDrawableScale);

            _postDateDrawable.Bounds = _drawRect;
            _postDateDrawable.Draw(canvas);
        }

        /// <summary>
        /// Draws the segment in _drawRect within the remaining budget and rounds its right end with
        /// a radius of half its height. A segment longer than the budget is cut to it: width 200,
        /// budget 150 and height 40 move the right edge in 50 and then out 20, drawing 170 pixels
        /// and emptying the budget. A shorter segment, say width 100 with budget 300, is drawn 120
        /// wide and leaves 180, because the added radius counts against the budget.
        /// </summary>
        private void DrawHighlightIfSpaceAvailable(Canvas canvas)
        {
            // Once the budget is spent, later segments in this pass are skipped, so the bar
            // appears to grow forward from the start date.
            if (_remainingHighlightWidth <= 0)
            {
                return;
            }

            if (_drawRect.Width() > _remainingHighlightWidth)
            {
                int diff = _drawRect.Width() - _remainingHighlightWidth;
                _drawRect.Right = _drawRect.Right - diff;
                _remainingHighlightWidth = 0;
                int borderRadius = (_drawRect.Bottom - _drawRect.Top) / 2;
                _drawRect.Right = _drawRect.Right + borderRadius;
                canvas.DrawPath(RoundedRect(_drawRect, borderRadius, borderRadius), _highlightPaint);
            }
            else
            {
                int borderRadius = (_drawRect.Bottom - _drawRect.Top) / 2;
                _drawRect.Right = _drawRect.Right + borderRadius;
                canvas.DrawPath(RoundedRect(_drawRect, borderRadius, borderRadius), _highlightPaint);
                _remainingHighlightWidth = _remainingHighlightWidth - _drawRect.Width();
            }
        }

        /// <summary>
        /// Builds a rect path whose right end is rounded with quadratic curves while its left
        /// corners stay square, with radii clamped to half the width and half the height. The
        /// shared _highlightPath is reset and returned, so the caller must draw it before the next
        /// call.
        /// </summary>
        private Android.Graphics.Path RoundedRect(Rect rect, float rx, float ry)
        {
            Android.Graphics.Path path = _highlightPath;
            path.Reset();

            float widthMinusCorners = rect.Right - rect.Left;
            float heightMinusCorners = rect.Bottom - rect.Top;

            if (rx > widthMinusCorners / 2f)
            {
                rx = widthMinusCorners / 2f;
            }
            if (ry > heightMinusCorners / 2f)
            {
                ry = heightMinusCorners / 2f;
            }

            float widthMinusCornersX = widthMinusCorners - (2 * rx);
            float heightMinusCornersY = heightMinusCorners - (2 * ry);

            // Traced from the right edge, ry below the top: curve to the top edge, run along the
            // top to the left corner, down the left side and along the bottom, then curve up to
            // the right edge and close.
            path.MoveTo(rect.Right, rect.Top + ry);

            path.RQuadTo(0, -ry, -rx, -ry);
            path.RLineTo(-widthMinusCornersX, 0);
            path.RLineTo(-rx, 0);
            path.RLineTo(0, ry);
            path.RLineTo(0, heightMinusCornersY);
            path.RLineTo(0, ry);
            path.RLineTo(rx, 0);
            path.RLineTo(widthMinusCornersX, 0);
            path.RQuadTo(rx, 0, rx, -ry);
            path.RLineTo(0, -heightMinusCornersY);

            path.Close();
            return path;
        }

        /// <summary>
        /// Gives each date the range enumerates one seventh of the recycler width, which is one day
        /// column; for example, a 700-pixel-wide list and a three-date range give 300 pixels.
        /// </summary>
        private int CalculateMaxHighlightWidth(CalendarViewModel.DateIndexRange range)
        {
            int highlightWidth = 0;
            int thirdWidth = _recycler.Width / 7;
            foreach (CalendarViewModel.DateIndex index in range)
            {
                highlightWidth += thirdWidth;
            }

            return highlightWidth;
        }

        /// <summary>
        /// Shrinks the rect toward its centre by an amount proportional to its size, so the
        /// resulting size does not depend on where the rect sits on screen.
        /// </summary>
        private void ScaleRect(Rect rectToScale, float scaleFactor)
        {
            // A scaleFactor of 1 leaves the rect unchanged and 0 collapses it to its centre; for
            // example, width 80 at 0.5 moves each side in by 20, leaving 40. Overshoot values
            // above 1 give a negative inset and grow the rect.
            float scale = 1 - scaleFactor;
            int xPointsToIncrement = (int)(rectToScale.Width() / 2f * scale);
            int yPointsToIncrement = (int)(rectToScale.Height() / 2f * scale);

            rectToScale.Top = rectToScale.Top + yPointsToIncrement;
            rectToScale.Bottom = rectToScale.Bottom - yPointsToIncrement;
            rectToScale.Left = rectToScale.Left + xPointsToIncrement;
            rectToScale.Right = rectToScale.Right - xPointsToIncrement;
        }

        /// <summary>
        /// Day indexes share a row when integer division by seven gives the same result; for
        /// example, 6 and 7 fall in rows 0 and 1.
        /// </summary>
        private bool IsSameWeek(int d1, int d2)
        {
            return (d1 / 7) == (d2 / 7);
        }
    }
}
