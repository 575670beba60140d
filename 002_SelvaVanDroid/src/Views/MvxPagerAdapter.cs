/*
 * Drives a ViewPager from a bindable collection. Setting ItemsSource weakly subscribes to the
 * collection's change notifications and refreshes the pager, and each later notification refreshes
 * it again. For each page it needs, InstantiateItem gives the item at that position its own
 * MvvmCross binding context, inflates ItemTemplateId through it and keeps that context in the
 * view's Tag. DestroyItem reads the Tag back to clear the bindings. Because GetItemPosition
 * answers PositionNone, every refresh makes the pager drop its pages and rebuild them.
 */
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Platform.WeakSubscription;

namespace SelvaVan.Droid.Views
{
    /// <summary>
    /// Pager adapter for MvxViewPager: one page per item of ItemsSource, inflated from
    /// ItemTemplateId and bound to its item; every page takes PageWidth of the pager.
    /// </summary>
    [Register("selvavan.droid.views.MvxPagerAdapter")]
    public class MvxPagerAdapter : PagerAdapter
    {
        private readonly Context _context;
        private readonly IMvxAndroidBindingContext _bindingContext;
        private IEnumerable _itemsSource;
        /// <summary>
        /// Weak subscription to the current source's change notifications; it is replaced whenever
        /// ItemsSource changes, so an old collection stops refreshing the pager.
        /// </summary>
        private System.IDisposable _subscription;

        public MvxPagerAdapter(Context context)
            : this(context, MvxAndroidBindingContextHelpers.Current())
        {
        }

        public MvxPagerAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            _context = context;
            _bindingContext = bindingContext;
        }

        public int ItemTemplateId { get; set; }

        public float PageWidth { get; set; } = 1f;

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                if (_itemsSource == value)
                    return;

                _subscription?.Dispose();
                _subscription = null;

                _itemsSource = value;

                // Only an observable source is followed; later edits to a plain list show only
                // after something else calls NotifyDataSetChanged.
                if (_itemsSource is INotifyCollectionChanged observable)
                    _subscription = observable.WeakSubscribe(OnItemsSourceCollectionChanged);

                NotifyDataSetChanged();
            }
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }

        public override int Count => _itemsSource.Count();

        public virtual object GetRawItem(int position)
        {
            if (_itemsSource == null || position < 0 || position >= Count)
                return null;

            return _itemsSource.ElementAt(position);
        }

        public override float GetPageWidth(int position)
        {
            // One fraction for every page: 1 fills the pager's width, and 0.5 shows two pages side
            // by side.
            return PageWidth;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // The parent context lends only its layout inflater holder. The item becomes the new
            // context's data context, and it is null when the position is out of range.
            var bindingContext = new MvxAndroidBindingContext(_context, _bindingContext?.LayoutInflaterHolder, GetRawItem(position));
            var view = bindingContext.BindingInflate(ItemTemplateId, container, false);
            // The tag lets DestroyItem find this page's bindings and clear them.
            view.Tag = new BindingContextHolder(bindingContext);
            container.AddView(view);
            return view;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var view = (View)@object;
            (view.Tag as BindingContextHolder)?.Context.ClearAllBindings();
            container.RemoveView(view);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view == @object;
        }

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            // Pages are rebuilt when the items change.
            return PositionNone;
        }

        private class BindingContextHolder : Java.Lang.Object
        {
            public BindingContextHolder(IMvxBindingContext context)
            {
                Context = context;
            }

            public IMvxBindingContext Context { get; }
        }
    }
}
