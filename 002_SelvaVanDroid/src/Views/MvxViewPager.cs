/*
 * A ViewPager whose pages come from an MvvmCross pager adapter, so the pages can be bound to a
 * collection and an item template from XML or code. The constructor builds or accepts the adapter,
 * fills in its template id and page width from the layout attributes, and installs it through the
 * Adapter setter. That setter carries ItemsSource and the template over whenever one adapter is
 * swapped for another. Two optional commands react to page changes: one receives the item shown on
 * the selected page, the other the page index. Each command hooks the pager's page-selected event
 * lazily, on its first non-null assignment.
 */
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Droid.Views;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.MvxViewPager")]
    public class MvxViewPager
        : ViewPager
    {
        /// <summary>
        /// Creates a fresh adapter for the given context when the layout inflater uses the
        /// two-argument constructor.
        /// </summary>
        public MvxViewPager(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxPagerAdapter(context))
        {
        }

        public MvxViewPager(Context context, IAttributeSet attrs, MvxPagerAdapter adapter)
            : base(context, attrs)
        {
            var itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            adapter.ItemTemplateId = itemTemplateId;

            if (attrs != null)
            {
                // Attribute index 0 is the page width, which defaults to 1 (a full-width page)
                // when absent; the typed array is recycled right after the read.
                var ta = Context.ObtainStyledAttributes(attrs, Resource.Styleable.MvxViewPager);
                adapter.PageWidth = ta.GetFloat(0, 1f);
                ta.Recycle();
            }

            // At this point the base adapter is still null, so the setter installs the value
            // without copying anything.
            Adapter = adapter;
        }

        public new MvxPagerAdapter Adapter
        {
            // An adapter that is not an MvxPagerAdapter reads back as null.
            get { return base.Adapter as MvxPagerAdapter; }
            set
            {
                // Avoid useless re-setting of adapter to nix diagnostic noise
                var currentMvxAdapter = Adapter;
                if (currentMvxAdapter == value)
                {
                    return;
                }

                // If our current adapter has an itemsSource, it must've been set in xml.
                // When we set a new adapter, we should make sure its itemsSource is set.
                if (currentMvxAdapter != null && value != null)
                {
                    // Overwrites the new adapter's source and template with the old adapter's, so
                    // data bound before the swap keeps showing.
                    value.ItemsSource = currentMvxAdapter.ItemsSource;
                    value.ItemTemplateId = currentMvxAdapter.ItemTemplateId;
                }

                base.Adapter = value;
            }
        }

        /// <summary>
        /// MvvmCross resets this property to null when the view's bindings are cleared. Both this
        /// property and ItemTemplateId pass straight through to the current adapter, so one must be
        /// installed.
        /// </summary>
        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get { return Adapter.ItemsSource; }
            set { Adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return Adapter.ItemTemplateId; }
            set { Adapter.ItemTemplateId = value; }
        }

        ICommand _itemPageSelected;
        bool _itemPageSelectedOverloaded;

        public ICommand ItemPageSelected
        {
            get => _itemPageSelected;
            set
            {
                _itemPageSelected = value;
                if (_itemPageSelected != null)
                {
                    EnsureItemPageSelectedOverloaded();
                }
            }
        }

        /// <summary>
        /// The flag ensures the subscription happens only once, however often the command is
        /// reassigned. The handler reads ItemPageSelected when the event fires, so a later
        /// replacement command is used and a null one is skipped.
        /// </summary>
        void EnsureItemPageSelectedOverloaded()
        {
            if (_itemPageSelectedOverloaded)
                return;

            _itemPageSelectedOverloaded = true;
            // Here base.PageSelected is the ViewPager event, because this class's own PageSelected
            // is a command property.
            base.PageSelected += (sender, args) => ExecuteCommandOnItem(ItemPageSelected, args.Position);
        }

        protected virtual void ExecuteCommandOnItem(ICommand command, int position)
        {
            if (command == null)
                return;

            // The command receives the adapter's raw item at the selected position. Pages with no
            // item run nothing, and CanExecute is checked with the same item.
            var dataContext = Adapter.GetRawItem(position);
            if (dataContext == null)
                return;

            if (!command.CanExecute(dataContext))
                return;

            command.Execute(dataContext);
        }

        ICommand _pageSelected;
        bool _pageSelectedOverloaded;
        public ICommand PageSelected
        {
            get => _pageSelected;
            set
            {
                _pageSelected = value;
                if (_pageSelected != null)
                {
                    EnsurePageSelectedOverloaded();
                }
            }
        }

        void EnsurePageSelectedOverloaded()
        {
            if (_pageSelectedOverloaded)
                return;

            _pageSelectedOverloaded = true;
            // This handler is independent of the item handler, so when both commands are set, both
            // run on every page change.
            base.PageSelected += (sender, args) => ExecuteCommand(PageSelected, args.Position);
        }

        /// <summary>
        /// Unlike ExecuteCommandOnItem, this passes the new page index itself, e.g. 2 after swiping
        /// to the third page.
        /// </summary>
        protected virtual void ExecuteCommand(ICommand command, int toPage)
        {
            if (command == null)
                return;

            if (!command.CanExecute(toPage))
                return;

            command.Execute(toPage);
        }
    }
}
