/*
 * Adapts a flat list, or a list of SectionViewModel sections, to a RecyclerView, with an optional
 * header row before the data and an optional footer row after it. Setting ItemsSource chooses the
 * mode. For sections, RefreshIndices builds a map from each adapter position to a section and item
 * index, and ItemCount, GetItem and ItemCanBeSwiped read that map. A nested template selector
 * gives header, footer and section rows their own template ids, and OnCreateViewHolder checks
 * those ids to give such rows no-op clicks. Collection change events become RecyclerView
 * notifications, shifted past the header row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.WeakSubscription;

namespace SelvaVan.Droid.Views.Recycler
{
    [Register("selvavan.droid.views.recycler.AldevoRecyclerAdapter")]
    public class AldevoRecyclerAdapter : RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private readonly IMvxAndroidBindingContext _bindingContext;
        protected IMvxAndroidBindingContext BindingContext => _bindingContext;

        /// <summary>
        /// Shared by header, footer and section holders so tapping them runs nothing.
        /// </summary>
        private static readonly ICommand NoOp = new MvxCommand(() => { });
        private ICommand _itemClick;
        private ICommand _itemLongClick;
        private IEnumerable _itemsSource;
        private IDisposable _subscription;

        /// <summary>
        /// Takes the binding context that is current at construction; its layout inflater holder is
        /// reused for every view holder.
        /// </summary>
        public AldevoRecyclerAdapter() : this(MvxAndroidBindingContextHelpers.Current())
        {
            
        }

        private readonly IDictionary<int, SectionIndexer> _sectionIndices = new Dictionary<int, SectionIndexer>();
        private readonly AldevoItemTemplateSelector _itemTemplateSelector = new AldevoItemTemplateSelector();
        private bool _headerVisible = true;
        private bool _footerVisible = true;
        private bool _sectionsEnabled;

        public AldevoRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            _bindingContext = bindingContext;
        }

        /// <summary>
        /// JNI constructor for wrapping an existing Java object; it sets no binding context.
        /// </summary>
        public AldevoRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        /// <summary>
        /// When true, assigning the same ItemsSource instance again still resubscribes and redraws
        /// instead of returning early.
        /// </summary>
        public bool ReloadOnAllItemsSourceSets { get; set; }

        public ICommand ItemClick
        {
            get { return _itemClick; }
            set
            {
                if (_itemClick == value)
                    return;

                // Holders copy the command when OnCreateViewHolder creates them, so holders made
                // before the change keep the old one; hence the warning.
                if (_itemClick != null)
                    Log.Warn(nameof(AldevoRecyclerAdapter), @"Changing ItemClick may cause inconsistencies where some items still call the old command.");

                _itemClick = value;
            }
        }

        public ICommand ItemLongClick
        {
            get { return _itemLongClick; }
            set
            {
                if (_itemLongClick == value)
                    return;

                if (_itemLongClick != null)
                    Log.Warn(nameof(AldevoRecyclerAdapter), @"Changing ItemLongClick may cause inconsistencies where some items still call the old command.");

                _itemLongClick = value;
            }
        }

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set { SetItemsSource(value); }
        }

        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get { return _itemTemplateSelector.InnerSelector; }
            set
            {
                if (_itemTemplateSelector == value)
                    return;

                // The inner selector is wrapped, not replaced, so header, footer and section rows
                // keep working with any inner selector; the list redraws only if it has a source.
                _itemTemplateSelector.InnerSelector = value;
                if (_itemsSource != null) NotifyDataSetChanged();
            }
        }

        public object Header
        {
            get { return _itemTemplateSelector.Header; }
            set
            {
                _itemTemplateSelector.Header = value;
                NotifyDataSetChanged();
                // In section mode the header occupies position 0 and shifts every section row by
                // one, so the position map is rebuilt.
                if (_sectionsEnabled)
                    RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
            }
        }

        public bool HeaderVisible
        {
            get { return _headerVisible; }
            set
            {
                _headerVisible = value;
                NotifyDataSetChanged();
                if (_sectionsEnabled)
                    RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
            }
        }

        /// <summary>
        /// All three are needed: with no header object, the header hidden, or a template id of 0,
        /// no header row is counted or returned.
        /// </summary>
        public bool ShouldShowHeader => Header != null && HeaderVisible && HeaderTemplateId != 0;

        public int HeaderTemplateId
        {
            get { return _itemTemplateSelector.HeaderTemplateId; }
            set
            {
                _itemTemplateSelector.HeaderTemplateId = value;
                // No redraw here, but the header condition depends on this id, so section
                // positions are recomputed.
                if (_sectionsEnabled)
                    RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
            }
        }

        public object Footer
        {
            get { return _itemTemplateSelector.Footer; }
            set
            {
                _itemTemplateSelector.Footer = value;
                NotifyDataSetChanged();
                if (_sectionsEnabled)
                    RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
            }
        }

        public bool FooterVisible
        {
            get { return _footerVisible; }
            set
            {
                _footerVisible = value;
                NotifyDataSetChanged();
                if (_sectionsEnabled)
                    RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
            }
        }

        /// <summary>
        /// Same rule as the header. The footer never enters the section map, because GetItem checks
        /// for the last position before reading the map.
        /// </summary>
        public bool ShouldShowFooter => Footer != null && FooterVisible && FooterTemplateId != 0;

        public int FooterTemplateId
        {
            get { return _itemTemplateSelector.FooterTemplateId; }
            set { _itemTemplateSelector.FooterTemplateId = value; }
        }

        public int SectionTemplateId
        {
            get { return _itemTemplateSelector.SectionTemplateId; }
            set { _itemTemplateSelector.SectionTemplateId = value; }
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            base.OnViewAttachedToWindow(holder);
            ((IMvxRecyclerViewHolder)holder).OnAttachedToWindow();
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            base.OnViewDetachedFromWindow(holder);
            ((IMvxRecyclerViewHolder)holder).OnDetachedFromWindow();
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            ((IMvxRecyclerViewHolder)holder).OnViewRecycled();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context, sharing the adapter's layout inflater
            // holder, so its bindings are separate from other rows.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            MvxRecyclerViewHolder viewHolder;
            // Header, footer and section rows are recognised by their template ids, the values the
            // nested selector's SelectItemViewType returns for them.
            if (viewType == SectionTemplateId || viewType == HeaderTemplateId || viewType == FooterTemplateId)
            {
                viewHolder = new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                {
                    Click = NoOp,
                    LongClick = NoOp
                };
            }
            else
            {
                viewHolder = new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                {
                    Click = ItemClick,
                    LongClick = ItemLongClick
                };
            }

            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            var item = GetItem(position);

            // A null item cannot be matched to a template, so it fails here with its position.
            if (item == null)
                throw new MvxException(string.Format("Item at position {0} was null!", position));

            return _itemTemplateSelector.GetItemViewType(item);
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // The inflated view is bound through the holder's own binding context; false leaves
            // attaching it to the RecyclerView.
            var layoutid = _itemTemplateSelector.GetItemLayoutId(viewType);
            var view = bindingContext.BindingInflate(layoutid, parent, false);
            return view;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((IMvxRecyclerViewHolder)holder).DataContext = GetItem(position);
        }

        public override int ItemCount
        {
            get
            {
                // The footer is counted here when ShouldShowFooter is true.
                int count = ShouldShowHeader ? 1 : 0;
                if (ShouldShowFooter) count++;

                // In section mode the map holds one entry per section row and per item row, so its
                // key count is the data row count; otherwise each source element is one row.
                // Example: header shown, sections with 2 and 1 items give 5 map entries plus the
                // header, 6 in all.
                if (_sectionsEnabled)
                    count += _sectionIndices.Keys.Count;
                else
                    count += ItemsSource.Count();

                return count;
            }
        }

        public virtual object GetItem(int position)
        {
            // When header/footer are shown, item position needs to be offset by 1
            if (position == 0 && ShouldShowHeader) return Header;

            // The footer occupies the last position, ItemCount - 1.
            if (position == ItemCount - 1 && ShouldShowFooter) return Footer;

            // Example, header shown, sections A (2 items) and B (1 item): positions 1 to 5 map to
            // A, A[0], A[1], B, B[0]. Position 4 has SectionIndex 2, and subtracting the header
            // gives source index 1, section B; a null ItemIndex means the section's own row.
            if (_sectionsEnabled)
            {
                var indices = _sectionIndices[position];
                var section = ItemsSource.ElementAt(ShouldShowHeader ? indices.SectionIndex - 1 : indices.SectionIndex) as SectionViewModel;
                if (indices.ItemIndex == null) return section;
                return section.Items.ElementAt(indices.ItemIndex.Value);
            }

            // Without sections, a position after the header is its source position plus one, so
            // position 3 reads source element 2.
            return _itemsSource.ElementAt(ShouldShowHeader ? position - 1 : position);
        }

        public int ItemTemplateId { get; set; }

        private class AldevoItemTemplateSelector : AldevoTemplateSelector
        {
            public object Header { get; set; }
            public int HeaderTemplateId { get; set; }
            public object Footer { get; set; }
            public int FooterTemplateId { get; set; }
            public int SectionTemplateId { get; set; }
            public IMvxTemplateSelector InnerSelector { get; set; }

            /// <summary>
            /// Header and footer are matched by reference before the type check, so they win even
            /// if they are SectionViewModel instances.
            /// </summary>
            protected override int SelectItemViewType(object forItemObject)
            {
                if (forItemObject == Header) return HeaderTemplateId;
                if (forItemObject == Footer) return FooterTemplateId;
                if (forItemObject is SectionViewModel) return SectionTemplateId;

                if (InnerSelector == null) throw new MvxException("Inner template selector must be set.");

                // Ordinary items get the inner selector's layout id, not its raw view type, as
                // their view type.
                return InnerSelector.GetItemLayoutId(InnerSelector.GetItemViewType(forItemObject));
            }
        }

        /// <summary>
        /// One map entry: the section's index counted as in RefreshIndices, 1-based when the header
        /// shows, and the item's index inside it, or null for the section's own row.
        /// </summary>
        private class SectionIndexer
        {
            public int SectionIndex;
            public int? ItemIndex;
        }

        protected virtual void SetItemsSource(IEnumerable value)
        {
            // Check if value is of type IEnumerable<SectionViewModel> or not
            var sections = value as IEnumerable<SectionViewModel>;
            // The mode is decided on every assignment, before the same-instance check below.
            _sectionsEnabled = sections != null;

            // Build out indices
            if (sections != null) RefreshIndices(sections);

            if (_itemsSource == value && !ReloadOnAllItemsSourceSets)
                return;

            // The old collection's subscription is dropped so its later changes no longer notify
            // this adapter.
            _subscription?.Dispose();
            _subscription = null;

            _itemsSource = value;
            if (_itemsSource != null && !(_itemsSource is IList))
            {
                MvvmCross.Binding.MvxBindingTrace.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Warning,
                    "Binding to IEnumerable rather than IList - this can be inefficient, especially for large lists");
            }

            var newObservable = _itemsSource as INotifyCollectionChanged;
            if (newObservable != null)
            {
                // The weak subscription is kept in _subscription so it can be disposed on the next
                // source change.
                _subscription = newObservable.WeakSubscribe(OnItemsSourceCollectionChanged);
            }

            NotifyDataSetChanged();
        }

        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged(e);
        }

        /// <summary>
        /// Walks the sections in order, giving each section one row and then one row per item,
        /// keyed by adapter position. Both index and section start at 1 when the header shows, so
        /// SectionIndex carries the same offset and GetItem subtracts it back.
        /// </summary>
        private void RefreshIndices(IEnumerable<SectionViewModel> sections)
        {
            // Cleared first, so a null or empty source leaves an empty map and ItemCount counts
            // only the header and footer.
            _sectionIndices.Clear();

            if (sections == null)
                return;

            int index = ShouldShowHeader ? 1 : 0;
            int section = index;

            foreach (var s in sections)
            {
                // section header
                var sectionIndexer = new SectionIndexer();
                sectionIndexer.SectionIndex = section;
                _sectionIndices[index] = sectionIndexer;

                // section items
                int itemIndex = 0;
                foreach (var item in s.Items)
                {
                    index++;
                    sectionIndexer = new SectionIndexer();
                    sectionIndexer.SectionIndex = section;
                    sectionIndexer.ItemIndex = itemIndex;
                    _sectionIndices[index] = sectionIndexer;
                    itemIndex++;
                }

                section++;
                index++;
            }
        }

        public virtual void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
        {
            // Section positions cannot be derived from a single event, so the whole map is rebuilt
            // and everything redrawn.
            if (_sectionsEnabled)
            {
                RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
                NotifyDataSetChanged();
                return;
            }

            try
            {
                int position;
                int count;
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Example with a header shown: two items added at source index 3 become an
                        // insertion of 2 at adapter position 4.
                        position = GetAdapterPositionFromSourcePosition(e.NewStartingIndex);
                        count = e.NewItems.Count;
                        NotifyItemRangeInserted(position, count);
                        break;

                    case NotifyCollectionChangedAction.Move:
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            // The old and new index come from the starting indices of the event.
                            var oldIndex = GetAdapterPositionFromSourcePosition(e.OldStartingIndex + i);
                            var newIndex = GetAdapterPositionFromSourcePosition(e.NewStartingIndex + i);
                            // Each moved element is reported on its own, pairing old and new
                            // positions in order.
                            NotifyItemMoved(oldIndex, newIndex);
                        }
                        break;

                    case NotifyCollectionChangedAction.Replace:
                        position = GetAdapterPositionFromSourcePosition(e.NewStartingIndex);
                        count = e.NewItems.Count;
                        NotifyItemRangeChanged(position, count);
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        // Removal uses the old starting index and the count of removed items.
                        position = GetAdapterPositionFromSourcePosition(e.OldStartingIndex);
                        count = e.OldItems.Count;
                        NotifyItemRangeRemoved(position, count);
                        break;

                    case NotifyCollectionChangedAction.Reset:
                        NotifyDataSetChanged();
                        break;
                }
            }
            catch (Exception exception)
            {
                // Any failure while notifying is logged as a warning and swallowed, so the
                // collection event handler does not throw.
                Log.Warn("Exception masked during Adapter RealNotifyDataSetChanged {0}. Are you trying to update your collection from a background task? See http://goo.gl/0nW0L6", exception.ToLongString());
            }
        }

        private int GetAdapterPositionFromSourcePosition(int sourcePosition)
        {
            // The header occupies adapter position 0, so every source position moves down by one.
            if (ShouldShowHeader) sourcePosition++;
            return sourcePosition;
        }

        public bool ItemCanBeSwiped(int position)
        {
            // Only display swipe actions on data items with delete swipe
            if (position == 0 && ShouldShowHeader || position == ItemCount - 1 && ShouldShowFooter || position < 0 || position >= ItemCount) return false;
            // Only IList sources can be swiped; in section mode only item rows qualify, not
            // section rows.
            return _itemsSource != null && _itemsSource is IList && (!_sectionsEnabled || _sectionIndices[position].ItemIndex != null);
        }
    }
}
