/*
 * A template layout that inflates a layout resource through the MvvmCross binding context and puts
 * the result in its own place in the parent. Children declared inside it are moved into the Yield
 * placeholders the template contains. They are matched by id when the first child has an id, and
 * by position otherwise. Inflation needs a parent, so setting LayoutResource before the view is
 * attached only records it. Later inflations replace the previously inflated layout and move the
 * same children into the new one.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.YieldLayout")]
    public class YieldLayout
        : ViewGroup
    {
        /// <summary>
        /// Captured at construction from the current MvvmCross binding context and used by every
        /// later inflation, so bindings in the template see the same context as the surrounding
        /// layout.
        /// </summary>
        private readonly IMvxAndroidBindingContext _bindingContext;

        private int _layoutResource;

        /// <summary>
        /// Setting a resource inflates at once when this view, or the layout that replaced it,
        /// already has a parent; zero means no resource and is skipped.
        /// </summary>
        public int LayoutResource
        {
            get { return _layoutResource; }
            set
            {
                _layoutResource = value;
                Inflate();
            }
        }

        /// <summary>
        /// The most recently inflated template, which stands in for this view in the parent after
        /// the first inflation.
        /// </summary>
        private View _layoutView;

        /// <summary>
        /// The children declared inside this view, kept after the first inflation so that a later
        /// template can receive them again.
        /// </summary>
        private IList<View> _children;

        public YieldLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public YieldLayout(Context context) : this(context, null)
        {
        }

        public YieldLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public YieldLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _bindingContext = MvxAndroidBindingContextHelpers.Current();

            if (attrs != null)
            {
                TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.YieldLayout);
                // Attribute index 0 is the template resource, or 0 when absent. The view has no
                // parent during construction, so this setter call only records the value.
                LayoutResource = a.GetResourceId(0, 0);
                a.Recycle();
            }

            this.Visibility = ViewStates.Gone;
            this.SetWillNotDraw(true);
        }

        /// <summary>
        /// Both public overloads inflate into the given root, replacing the last inflated layout if
        /// there is one and this view otherwise.
        /// </summary>
        public View Inflate(ViewGroup root)
        {
            return Inflate(root, true);
        }

        public View Inflate(ViewGroup root, bool attachToParent)
        {
            return Inflate(_layoutView ?? this, root, attachToParent);
        }

        public void Inflate()
        {
            if (LayoutResource == 0)
            {
                return;
            }

            // After an earlier inflation this view is no longer in the tree, so the inflated
            // layout and its parent are the ones replaced; otherwise it is this view and its own
            // parent.
            IViewParent parent = null;
            var currentView = (View) this;
            if (_layoutView != null)
            {
                currentView = _layoutView;
                parent = _layoutView.Parent;
            }

            if (parent == null)
            {
                parent = Parent;
            }

            // Not attached yet, so there is nothing to replace; return without error.
            if (parent == null)
            {
                return;
            }

            if (!(parent is ViewGroup))
            {
                throw new InvalidOperationException($"YieldLayout must have a non-null ViewGroup viewParent. Was {parent}");
            }

            Inflate(currentView, parent as ViewGroup, true);
        }

        private View Inflate(View currentView, ViewGroup root, bool attachToParent)
        {
            if (LayoutResource == 0)
            {
                throw new InvalidOperationException("YieldLayout must have a valid layoutResource.");
            }

            // Inflated unattached, so the root only supplies layout parameters. ReplaceView does
            // the attaching below, so the new layout takes the old view's index.
            View viewLayout = _bindingContext.BindingInflate(LayoutResource, root, false);

            if (viewLayout is ViewGroup)
            {
                ReplaceYieldWithChildren(viewLayout as ViewGroup);
            }
            else if (ChildCount > 0)
            {
                // A single-view template has no placeholders, so declared children are an error.
                throw new InvalidOperationException("YieldLayout layout is not a ViewGroup and so does not expect children.");
            }

            if (attachToParent && root != null)
            {
                ReplaceView(currentView, viewLayout);
            }

            // Stored so that the next inflation knows which view to replace and where the children
            // now live.
            return _layoutView = viewLayout;
        }

        private void ReplaceYieldWithChildren(ViewGroup viewLayout)
        {
            // The children leave their current parent here; if the template has no placeholders,
            // they stay detached.
            IList<View> children = TakeChildren();
            IList<Yield> yieldViews = CollectYieldViews(viewLayout, new List<Yield>(children.Count));

            // More children than placeholders is an error; fewer is allowed, and the unused
            // placeholders are removed.
            if (children.Count > yieldViews.Count)
            {
                throw new InvalidOperationException(
                    "YieldLayout you have added more children (" + children.Count + ") than expected ("
                        + yieldViews.Count + ")");
            }

            if (yieldViews.Count == 0)
            {
                // Nothing to do
                return;
            }

            if (children.Count == 0)
            {
                // Got extra yield views - but no children - so just remove them from the view
                this.RemoveEmptyYieldViews(yieldViews);
                return;
            }

            // The first child decides the mode: if it has an id, every child must have one and is
            // matched to the placeholder with the same id.
            if (children[0].Id != NoId)
            {
                // Replace any yield views this the matching Ids
                foreach (View child in children)
                {
                    if (child.Id == NoId)
                    {
                        throw new ArgumentException("Expected layout id for "
                            + child.Class.SimpleName + " (If at least one child has an id, they all must)");
                    }

                    // Each placeholder is taken at most once, so when two children share an id,
                    // the second one fails.
                    Yield yieldView = TakeYieldWithId(yieldViews, child.Id);

                    if (yieldView == null)
                    {
                        throw new ArgumentException("YieldLayout includes child with layout id which is not in the layout");
                    }

                    ReplaceView(yieldView, child);
                }
            }
            else
            {
                // Positional mode pairs child i with the i-th placeholder in depth-first order. It
                // walks backwards so that RemoveAt(i) doesn't shift the entries still to be
                // paired. With two children and three placeholders, placeholder 1 gets child 1,
                // placeholder 0 gets child 0, and placeholder 2 is removed afterwards.
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    Yield yieldView = yieldViews[i];
                    yieldViews.RemoveAt(i);

                    View child = children[i];

                    if (child.Id != NoId)
                    {
                        throw new ArgumentException("Expected layout id for " + children[i - 1].Class.SimpleName + " (If at least one child has an id, they all must)");
                    }

                    ReplaceView(yieldView, child);
                }
            }

            // Any placeholders left unfilled are removed from the template.
            this.RemoveEmptyYieldViews(yieldViews);
        }

        /// <summary>
        /// On the first call, copies this view's children and removes them without triggering a
        /// layout pass. Later calls reuse the stored list and detach each child from the layout it
        /// was moved into before.
        /// </summary>
        private IList<View> TakeChildren()
        {
            if (_layoutView == null)
            {
                _children = new List<View>(ChildCount);

                for (int i = 0; i < ChildCount; i++)
                {
                    _children.Add(GetChildAt(i));
                }

                this.RemoveAllViewsInLayout();
            }
            else
            {
                foreach (View child in _children)
                {
                    if (child.Parent is ViewGroup)
                    {
                        (child.Parent as ViewGroup).RemoveViewInLayout(child);
                    }
                }
            }

            return _children;
        }

        private void RemoveEmptyYieldViews(IList<Yield> yieldViews)
        {
            foreach (Yield yieldView in yieldViews)
            {
                if (yieldView.Parent is ViewGroup)
                {
                    (yieldView.Parent as ViewGroup).RemoveViewInLayout(yieldView);
                }
            }
        }

        /// <summary>
        /// Searches nested groups depth-first in child order, which is the order positional
        /// matching relies on.
        /// </summary>
        private IList<Yield> CollectYieldViews(ViewGroup viewLayout, IList<Yield> yieldViews)
        {
            for (int i = 0; i < viewLayout.ChildCount; i++)
            {
                View childView = viewLayout.GetChildAt(i);

                if (childView is Yield)
                {
                    yieldViews.Add(childView as Yield);
                }
                else if (childView is ViewGroup)
                {
                    CollectYieldViews(childView as ViewGroup, yieldViews);
                }
            }

            return yieldViews;
        }

        /// <summary>
        /// Returns and removes the first placeholder with the given id, or returns null when none
        /// is left.
        /// </summary>
        private Yield TakeYieldWithId(IList<Yield> yieldViews, int yieldId)
        {
            for (int i = 0; i < yieldViews.Count; i++)
            {
                Yield yield = yieldViews[i];

                if (yield.Id == yieldId)
                {
                    yieldViews.RemoveAt(i);
                    return yield;
                }
            }

            return null;
        }

        /// <summary>
        /// toReplace must have a ViewGroup parent. The replacement goes in at the same index with
        /// the replaced view's layout parameters. It also takes the replaced view's id when it has
        /// none of its own, so a placeholder's id carries over to an unnamed child.
        /// </summary>
        private void ReplaceView(View toReplace, View replacement)
        {
            var replacementParent = toReplace.Parent as ViewGroup;
            int toReplaceIndex = replacementParent.IndexOfChild(toReplace);

            replacementParent.RemoveViewInLayout(toReplace);

            ViewGroup.LayoutParams toReplaceParams = toReplace.LayoutParameters;

            if (replacement.Id == NoId)
            {
                replacement.Id = toReplace.Id;
            }

            if (toReplaceParams != null)
            {
                replacementParent.AddView(replacement, toReplaceIndex, toReplaceParams);
            }
            else
            {
                replacementParent.AddView(replacement, toReplaceIndex);
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Do nothing - nothing to see here
            //  - we are gone and don't do anything…
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Only needed if Visibility is not GONE
            SetMeasuredDimension(0, 0);
        }
    }
}
