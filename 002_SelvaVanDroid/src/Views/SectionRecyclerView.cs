/*
 * A RecyclerView for MvvmCross that flattens a list of SectionViewModel into rows, each section
 * being a header row followed by one row per item. The adapter rebuilds a map from row position to
 * section and item index whenever its source is set or changes. ItemCount and GetItem read that
 * map. A wrapped template selector gives SectionViewModel rows the section layout, which also
 * serves as their view type, and header holders get click commands that do nothing.
 */
using System.Windows.Input;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Droid.Support.V7.RecyclerView.AttributeHelpers;
using Android.Support.V7.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding;
using MvvmCross.Binding.ExtensionMethods;

namespace SelvaVan.Droid.Views
{
    using SelvaVan.Core.ViewModels.Table;
    using MvvmCross.Binding.Droid.Views;

    [Android.Runtime.Register("selvavan.droid.views.SectionRecyclerView")]
    public class SectionRecyclerView : MvxRecyclerView
    {
        private int _itemTemplateId;
        private int _sectionTemplateId = Resource.Layout.section_item_template;

        public SectionRecyclerView(Context context)
            : this(context, null)
        {
        }

        public SectionRecyclerView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// The adapter is built with the section template id before ItemTemplateSelector is
        /// assigned, because the selector setter wraps with SectionTemplateId.
        /// </summary>
        public SectionRecyclerView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            if (attrs != null)
            {
                var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SectionRecyclerView);
                // Without attributes, _sectionTemplateId keeps the default section_item_template.
                _sectionTemplateId = a.GetResourceId(0, Resource.Layout.section_item_template);
                a.Recycle();
            }

            var adapter = new SectionRecyclerAdapter(_sectionTemplateId);
            SetLayoutManager(new LinearLayoutManager(context));

            var itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            var itemTemplateSelector = context.BuildItemTemplateSelector(attrs);
            adapter.ItemTemplateSelector = itemTemplateSelector;
            Adapter = adapter;
            ItemTemplateId = itemTemplateId;
        }

        public int ItemTemplateId
        {
            get { return _itemTemplateId; }
            set { _itemTemplateId = value; }
        }

        public class SectionRecyclerAdapter : MvxRecyclerAdapter
        {
            /// <summary>
            /// An ItemIndex of null marks a section header row. Otherwise it is the item's position
            /// within its section.
            /// </summary>
            private class SectionIndexer
            {
                public int SectionIndex;
                public int? ItemIndex;
            }

            /// <summary>
            /// The key is the flattened row position that the RecyclerView uses.
            /// </summary>
            private IDictionary<int, SectionIndexer> _indices = new Dictionary<int, SectionIndexer>();

            private static readonly ICommand NoOp = new MvxCommand(() => { });

            public SectionRecyclerAdapter(int sectionTemplateId)
            {
                SectionTemplateId = sectionTemplateId;
                ReloadOnAllItemsSourceSets = true;
            }

            public int SectionTemplateId { get; private set; }

            public override IMvxTemplateSelector ItemTemplateSelector
            {
                get { return base.ItemTemplateSelector; }
                // Every selector that is assigned is wrapped, so section rows resolve to the
                // section layout whatever the base selector does.
                set { base.ItemTemplateSelector = SectionTemplateSelectorWrapper.Wrap(value, SectionTemplateId); }
            }

            public override void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
            {
                // The indices are rebuilt before the base notification, so ItemCount and GetItem
                // already describe the new data when the view asks. This also applies in
                // SetItemsSource.
                RefreshIndices(ItemsSource as IEnumerable<SectionViewModel>);
                base.NotifyDataSetChanged(e);
            }

            protected override void SetItemsSource(IEnumerable value)
            {
                RefreshIndices(value as IEnumerable<SectionViewModel>);
                base.SetItemsSource(value);
            }

            /// <summary>
            /// A source that is not IEnumerable&lt;SectionViewModel&gt; leaves the map empty, so
            /// ItemCount is 0. Example: sections with 2, 0 and 1 items map rows 0-5 to (0,null),
            /// (0,0), (0,1), (1,null), (2,null) and (2,0).
            /// </summary>
            private void RefreshIndices(IEnumerable<SectionViewModel> sections)
            {
                _indices.Clear();
                if (sections == null) return;
                var section = 0;
                var row = 0;
                foreach (var s in sections)
                {
                    var indexer = new SectionIndexer();
                    indexer.SectionIndex = section;
                    _indices[row] = indexer;

                    var item = 0;
                    foreach (var i in s.Items)
                    {
                        row++;
                        indexer = new SectionIndexer();
                        indexer.SectionIndex = section;
                        indexer.ItemIndex = item;
                        _indices[row] = indexer;
                        item++;
                    }

                    section++;
                    row++;
                }
            }

            /// <summary>
            /// This is true only when the source is one section with no items, which leaves a
            /// single header row.
            /// </summary>
            public bool HasEmptySection()
            {
                return _indices != null && _indices.Count == 1 && _indices[0].ItemIndex == null;
            }

            /// <summary>
            /// viewPosition must be a key in the map. ElementAt walks the source each time, so
            /// lookups cost time in proportion to the position.
            /// </summary>
            public override object GetItem(int viewPosition)
            {
                var indexer = _indices[viewPosition];
                if (indexer.ItemIndex == null)
                {
                    return ItemsSource.ElementAt(indexer.SectionIndex);
                }

                return (ItemsSource.ElementAt(indexer.SectionIndex) as SectionViewModel).Items.ElementAt(indexer.ItemIndex.Value);
            }

            public override int ItemCount => _indices.Keys.Count;

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
                // Header holders get NoOp so taps on section rows do not fire ItemClick or
                // ItemLongClick.
                return viewType == SectionTemplateId
                    ? new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = NoOp, LongClick = NoOp
                        }
                    : new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = ItemClick, LongClick = ItemLongClick
                        };
            }

            private class SectionTemplateSelectorWrapper : TemplateSelectorWrapper
            {
                private int _sectionTemplateId;

                private SectionTemplateSelectorWrapper(IMvxTemplateSelector baseSelector, int sectionTemplateId)
                    : base(baseSelector)
                {
                    _sectionTemplateId = sectionTemplateId;
                }

                public static SectionTemplateSelectorWrapper Wrap(IMvxTemplateSelector selector, int sectionTemplateId)
                {
                    return new SectionTemplateSelectorWrapper(selector, sectionTemplateId);
                }

                /// <summary>
                /// The three section layouts are used as both view type and layout id, so they are
                /// returned unchanged. Other types go to the wrapped selector.
                /// </summary>
                public override int GetItemLayoutId(int fromViewType)
                {
                    if (fromViewType == Resource.Layout.section_item_template ||
                        fromViewType == Resource.Layout.section_sticky_item_template ||
                        fromViewType == Resource.Layout.section_item_empty_template)
                    {
                        return fromViewType;
                    }

                    return base.GetItemLayoutId(fromViewType);
                }

                /// <summary>
                /// SectionViewModel rows get the configured section template id. OnCreateViewHolder
                /// compares that same id to choose the header holder.
                /// </summary>
                public override int GetItemViewType(object forItemObject)
                {
                    if (forItemObject is SectionViewModel)
                    {
                        return _sectionTemplateId;
                    }

                    return base.GetItemViewType(forItemObject);
                }
            }
        }
    }
}
