/*
 * A RecyclerView that creates an AldevoRecyclerAdapter and exposes its items source, templates,
 * header, footer and click commands as bindable properties that forward to that adapter. The
 * constructor sets a linear layout, builds the item template selector from the layout attributes
 * and reads the header, footer and section template ids from its own styleable attributes.
 * Replacing the adapter copies state from the old one and then clears the old one's source. With a
 * grid layout, a span lookup makes the header fill a whole row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.AttributeHelpers;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace SelvaVan.Droid.Views.Recycler
{
    [Register("selvavan.droid.views.AldevoRecyclerView")]
    public class AldevoRecyclerView : RecyclerView
    {
        public AldevoRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        /// <summary>
        /// Inflation from XML comes through here and builds a fresh adapter.
        /// </summary>
        public AldevoRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0,
            new AldevoRecyclerAdapter())
        {
        }

        public AldevoRecyclerView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs, defStyle,
            new AldevoRecyclerAdapter())
        {
        }

        public AldevoRecyclerView(Context context, IAttributeSet attrs, int defStyle, AldevoRecyclerAdapter adapter) :
            base(context, attrs, defStyle)
        {
            // With no adapter, no layout manager, selector or template ids are set up.
            if (adapter == null)
                return;

            // A vertical linear layout is the default; SetLayoutManager can replace it later.
            SetLayoutManager(new LinearLayoutManager(context));

            var templateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);

            var templateSelector = context.BuildItemTemplateSelector(attrs);
            
            // The selector goes into the adapter before the adapter becomes this view's Adapter,
            // which the forwarding properties below read from.
            adapter.ItemTemplateSelector = templateSelector;
            
            Adapter = adapter;
            
            // ItemTemplateId throws unless the selector is the default one, so the single template
            // id is applied only then.
            if(templateSelector.GetType() == typeof(MvxDefaultTemplateSelector))
                ItemTemplateId = templateId;
            
            if (attrs != null)
            {
                var a = context.Theme.ObtainStyledAttributes(
                    attrs,
                    Resource.Styleable.AldevoRecyclerView,
                    0, 0);

                // A missing header or footer attribute gives 0, which keeps that row hidden
                // because ShouldShowHeader and ShouldShowFooter need a non-zero id; sections fall
                // back to list_item_section.
                HeaderTemplateId = a.GetResourceId(Resource.Styleable.AldevoRecyclerView_headerTemplate, 0);
                FooterTemplateId = a.GetResourceId(Resource.Styleable.AldevoRecyclerView_footerTemplate, 0);
                SectionTemplateId = a.GetResourceId(Resource.Styleable.AldevoRecyclerView_sectionTemplate, Resource.Layout.list_item_section);

                // Recycle hands the TypedArray back to the framework once the ids are read.
                a.Recycle();
            }
        }

        public new AldevoRecyclerAdapter Adapter
        {
            get { return base.GetAdapter() as AldevoRecyclerAdapter; }
            set
            {
                var currentAdapter = Adapter;
                if (currentAdapter == value)
                    return;

                // When one adapter replaces another, the source, selector, click commands, header,
                // footer and templates carry over, so bindings made before the swap keep working.
                if (value != null && currentAdapter != null)
                {
                    value.ItemsSource = currentAdapter.ItemsSource;
                    value.ItemTemplateSelector = currentAdapter.ItemTemplateSelector;
                    value.ItemClick = currentAdapter.ItemClick;
                    value.ItemLongClick = currentAdapter.ItemLongClick;
                    value.Header = currentAdapter.Header;
                    value.HeaderVisible = currentAdapter.HeaderVisible;
                    value.HeaderTemplateId = currentAdapter.HeaderTemplateId;
                    value.Footer = currentAdapter.Footer;
                    value.FooterVisible = currentAdapter.FooterVisible;
                    value.FooterTemplateId = currentAdapter.FooterTemplateId;
                    value.SectionTemplateId = currentAdapter.SectionTemplateId;

                    // Passing false asks RecyclerView not to recycle all of its existing views at
                    // once during the swap.
                    SwapAdapter(value, false);
                }
                else
                {
                    base.SetAdapter(value);
                }

                if (currentAdapter != null)
                {
                    // Clearing the old adapter's source disposes its collection change
                    // subscription, so it stops reacting to the shared collection.
                    currentAdapter.ItemsSource = null;
                }
            }
        }

        public override void SetLayoutManager(LayoutManager layout)
        {
            if (layout is GridLayoutManager gridLayout)
            {
                // The lookup holds the adapter current at this call, and a header row spans all
                // columns. Example: with 3 spans, position 0 takes 3 when the header shows and
                // every other position takes 1.
                gridLayout.SetSpanSizeLookup(new HeaderSpanSizeLookup(Adapter, gridLayout.SpanCount));
            }

            base.SetLayoutManager(layout);
        }

        private class HeaderSpanSizeLookup : GridLayoutManager.SpanSizeLookup
        {
            private readonly AldevoRecyclerAdapter _adapter;
            private readonly int _spanCount;

            public HeaderSpanSizeLookup(AldevoRecyclerAdapter adapter, int spanCount)
            {
                _adapter = adapter;
                _spanCount = spanCount;
            }

            public override int GetSpanSize(int position)
            {
                if (position == 0 && _adapter.ShouldShowHeader) return _spanCount;
                return 1;
            }
        }

        /// <summary>
        /// These properties keep no state of their own; each reads or writes the current Adapter,
        /// so values move with it through the Adapter setter.
        /// </summary>
        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource { get { return Adapter.ItemsSource; } set { Adapter.ItemsSource = value; } }

        public object Header { get { return Adapter.Header; } set { Adapter.Header = value; } }

        public bool HeaderVisible { get { return Adapter.HeaderVisible; } set { Adapter.HeaderVisible = value; } }

        public int HeaderTemplateId { get { return Adapter.HeaderTemplateId; } set { Adapter.HeaderTemplateId = value; } }

        public object Footer { get { return Adapter.Footer; } set { Adapter.Footer = value; } }

        public bool FooterVisible { get { return Adapter.FooterVisible; } set { Adapter.FooterVisible = value; } }

        public int FooterTemplateId { get { return Adapter.FooterTemplateId; } set { Adapter.FooterTemplateId = value; } }

        public int SectionTemplateId { get { return Adapter.SectionTemplateId; } set { Adapter.SectionTemplateId = value; } }

        public int ItemTemplateId
        {
            get
            {
                var templateSelector = ItemTemplateSelector as MvxDefaultTemplateSelector;
                if (templateSelector == null)
                    throw new InvalidOperationException("If you wan't to use single item-template RecyclerView Adapter you can't change it'sIMvxTemplateSelector to anything other than MvxDefaultTemplateSelector");

                return templateSelector.ItemTemplateId;
            }
            set
            {
                // Only the default selector carries a single template id; any other selector fails
                // here rather than being replaced.
                var templateSelector = ItemTemplateSelector as MvxDefaultTemplateSelector;
                if (templateSelector == null)
                    throw new InvalidOperationException("If you wan't to use single item-template RecyclerView Adapter you can't change it'sIMvxTemplateSelector to anything other than MvxDefaultTemplateSelector");

                templateSelector.ItemTemplateId = value;
                // Reassigning the selector makes the adapter redraw when it has a source, so the
                // new id takes effect.
                Adapter.ItemTemplateSelector = templateSelector;
            }
        }

        public IMvxTemplateSelector ItemTemplateSelector { get { return Adapter.ItemTemplateSelector; } set { Adapter.ItemTemplateSelector = value; } }

        public ICommand ItemClick { get { return Adapter.ItemClick; } set { Adapter.ItemClick = value; } }

        public ICommand ItemLongClick { get { return Adapter.ItemLongClick; } set { Adapter.ItemLongClick = value; } }
    }
}
