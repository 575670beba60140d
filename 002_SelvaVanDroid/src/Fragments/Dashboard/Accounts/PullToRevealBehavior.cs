/*
 * CoordinatorLayout scrolling behavior that shows a hidden account detail header again when the
 * user drags down on a non-empty transaction list. It only watches touches passing through
 * OnInterceptTouchEvent and never consumes them, always returning the base result. The list is
 * looked up once and cached, and the last down position is kept in a field between events.
 */
using System;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelvaVan.Droid.Views;
using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;
using Object = Java.Lang.Object;
using SelvaVan.Droid.Fragments.Dashboard.Accounts;
using Android.Content;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    /// <summary>
    /// Register gives the class a fixed Java name so a layout can name it as a layout_behavior.
    /// CoordinatorLayout builds it through the (Context, IAttributeSet) constructor.
    /// </summary>
    [Register("selvavan.droid.fragments.dashboard.accounts.PullToRevealBehavior")]
    public class PullToRevealBehavior : AppBarLayout.ScrollingViewBehavior
    {
        private float y;
        private SectionRecyclerView recycler;

        public PullToRevealBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public override bool OnInterceptTouchEvent(CoordinatorLayout parent, Object child, MotionEvent evValue)
        {
            if (recycler == null)
            {
                // The lookup happens once, on the first intercepted touch, and is reused
                // afterwards.
                recycler = parent.FindViewById<SectionRecyclerView>(Resource.Id.transactionRecyclerView);
            }

            var adapter = recycler.Adapter as SectionRecyclerView.SectionRecyclerAdapter;

            // We only want to interact with the toolbar when it is present
            if (adapter != null && recycler.Visibility == ViewStates.Visible && adapter.ItemCount > 0)
            {
                LinearLayout _headerView = parent.FindViewById<LinearLayout>(Resource.Id.accountDetailHeader);

                // Only adjust the toolbar if it is hidden.
                if (_headerView.Visibility == ViewStates.Gone)
                {
                    if (evValue.Action == MotionEventActions.Down)
                    {
                        // Record the position of the swipe.
                        y = evValue.GetY();
                    }

                    // Do nothing if the gesture is moving up or not moving at all
                    if (evValue.Action == MotionEventActions.Move && (y - evValue.GetY() < 0))
                    {
                        // Screen Y grows downward, so a drag down gives a negative difference:
                        // down at 200 and a move to 230 gives -30 and reveals the header. Once the
                        // header is visible, the Gone check stops further reveals.
                        _headerView.Visibility = ViewStates.Visible;
                        // Jumps the list back to its first item so it starts directly under the
                        // revealed header.
                        recycler.ScrollToPosition(0);
                    }
                }
            }

            return base.OnInterceptTouchEvent(parent, child, evValue);
        }
    }
}
