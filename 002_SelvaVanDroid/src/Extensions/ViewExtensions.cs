/*
 * View helpers: show or hide the soft keyboard for a view, fake a tap, force deferred YieldLayout
 * children to inflate across a view tree, and pass plain Actions to ViewPropertyAnimator
 * callbacks. The keyboard helpers do nothing if the input service cannot be obtained.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

using SelvaVan.Droid.Views;

namespace SelvaVan.Droid.Extensions
{
    public static class ViewExtensions
    {
        public static void ShowKeyboard(this View view)
        {
            var inputMethodManager = view.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (inputMethodManager != null)
            {
                // Implicit marks the request as not one the user made explicitly.
                inputMethodManager.ShowSoftInput(view, ShowFlags.Implicit);
            }
        }

        public static void HideKeyboard(this View view)
        {
            var inputMethodManager = view.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (inputMethodManager != null)
            {
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Simulates a touch event on the view
        /// </summary>
        /// <param name="view">Target View</param>
        /// <param name="delay">Optional delay in milliseconds</param>
        public static void SimulateClick(this View view, long delay = 0)
            => view.PostDelayed(() =>
            {
                // A Down and then an Up at local point (0,0), both stamped with the current
                // uptime, form a tap; the posting delays it by delay milliseconds on the view's
                // thread.
                view.DispatchTouchEvent(MotionEvent.Obtain(Android.OS.SystemClock.UptimeMillis(), Android.OS.SystemClock.UptimeMillis(), MotionEventActions.Down, 0, 0, 0));
                view.DispatchTouchEvent(MotionEvent.Obtain(Android.OS.SystemClock.UptimeMillis(), Android.OS.SystemClock.UptimeMillis(), MotionEventActions.Up, 0, 0, 0));
            }, delay);

        /// <summary>
        /// Recursive function that yields all child YieldLayout nodes of the view
        /// </summary>
        /// <param name="view">Root View</param>
        public static void ForceYieldLayout(this View view)
        {
            if (!(view is ViewGroup))
                return;

            var vg = view as ViewGroup;

            for (var i = 0; i < vg.ChildCount; i++)
            {
                var child = vg.GetChildAt(i);
                // Recursing before Inflate walks the tree depth-first, so a YieldLayout's existing
                // children are visited before it inflates; content added by Inflate is not walked
                // here.
                ForceYieldLayout(child);
                if (child is YieldLayout)
                    ((YieldLayout)child).Inflate();
            }
        }

        /// <summary>
        /// Each Action is wrapped in a Java Runnable, so a lambda can be passed where Android
        /// expects a runnable; WithEndAction does the same.
        /// </summary>
        public static ViewPropertyAnimator WithStartAction(this ViewPropertyAnimator vpa, Action action)
            => vpa.WithStartAction(new Java.Lang.Runnable(action));

        public static ViewPropertyAnimator WithEndAction(this ViewPropertyAnimator vpa, Action action)
            => vpa.WithEndAction(new Java.Lang.Runnable(action));
    }
}
