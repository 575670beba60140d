/*
 * A placeholder view that takes no space and draws nothing: it is gone from the start, measures
 * 0×0 and has an empty OnDraw. YieldLayout searches inflated layouts for these placeholders and
 * swaps each one out for a child view.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.Yield")]
    public sealed class Yield
        : View
    {
        /// <summary>
        /// Used by the Android runtime to wrap an existing Java instance of this view.
        /// </summary>
        public Yield(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public Yield(Context context) : this(context, null)
        {
        }

        public Yield(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public Yield(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Visibility = ViewStates.Gone;
            SetWillNotDraw(true);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(0, 0);
        }

        protected override void OnDraw(Canvas canvas)
        {
        }
    }
}
