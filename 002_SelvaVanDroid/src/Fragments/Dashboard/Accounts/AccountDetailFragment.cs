/*
 * Shows one account's detail screen under a collapsing app bar, with two tabs: transactions and
 * account info. OnCreateView looks up the views, adds the list decorations, sets up the toolbar on
 * phones and builds the tabs, then registers the scroll and search handlers. OnViewCreated then
 * opens the transactions tab. Each tab switch clears the four header bindings and rebinds them to
 * either the transaction or the account header view model. It then waits for the next pre-draw to
 * position the heading. OnOffsetChanged and LayoutHeading share the collapse state through
 * _appbarOffsetPercent, so the heading moves and fades as the bar scrolls.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Utilities;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Converters;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    /// <summary>
    /// Account Detail Fragment that shows the transactions and the information of an account
    /// </summary>
    [Register("selvavan.droid.fragments.dashboard.accounts.AccountDetailFragment")]
    public class AccountDetailFragment<TAccount> 
        : 
        AldevoFragment<AccountDetailViewModel<TAccount>>, 
        TabLayout.IOnTabSelectedListener, 
        ViewTreeObserver.IOnPreDrawListener
        where TAccount : BaseAccountInfo
    {
        
        /// <summary>
        /// Visible only on the info tab, while _transactionsRecycler is visible only on the
        /// transactions tab; TabSelected switches between the two.
        /// </summary>
        private MvxRecyclerView _accountInfoRecycler;
        protected MvxRecyclerView _transactionsRecycler;
        
        protected override int LayoutResource { get { return Resource.Layout.fragment_account_details; } }
        private TabLayout _tabLayout;
        private AppBarLayout _appBarLayout;
        private TextView _description;
        private TextView _subheading;
        private TextView _primaryAccountHolder;
        private EditText _searchField;
        private LinearLayout _searchBar;
        private LinearLayout _noTransactionsLayout;
        private TextView _title;
        private View _header;
        private CollapsingToolbarLayout _collapsingToolbar;
        protected TextView _heading;

        // Constant Margin for the Heading TextView
        readonly float _expandedY = ViewUtilities.DpToPx(84);

        /// <summary>
        /// Tab positions compared in TabSelected; they follow the order in which OnCreateView adds
        /// a tab for each entry of ViewModel.Titles.
        /// </summary>
        private const int Transactions = 0;
        private const int Infos = 1;
        /// <summary>
        /// Created once in OnCreateView and reused across tab switches. OnOffsetChanged gives both
        /// the current collapse fraction, so the converter for the inactive tab is already up to
        /// date when its tab is chosen.
        /// </summary>
        AccountInfoSuperscriptValueConverter _accountInfoSuperscript;
        AccountTransactionsSuperscriptValueConverter _transactionSuperscript;
        /// <summary>
        /// Set in OnAttach only when the host context implements the interface; OnCreateView writes
        /// the header state into it.
        /// </summary>
        private IAccountStateContainer _accountStateContainer;

        /// <summary>
        /// Horizontal travel of the heading between the collapsed and expanded bar, recomputed on
        /// every LayoutHeading call.
        /// </summary>
        private float _expandedX;
        /// <summary>
        /// Last vertical offset handled; it stays null until the first OffsetChanged event, so that
        /// first event is never skipped.
        /// </summary>
        private int? _appbarOffset;
        /// <summary>
        /// Collapse fraction, from 0 when fully expanded to 1 when fully collapsed, read by
        /// LayoutHeading.
        /// </summary>
        private float _appbarOffsetPercent;
        /// <summary>
        /// Left margin of the heading when the bar is fully collapsed, taken from
        /// label_default_margin.
        /// </summary>
        private int _headingHorizontalOffset;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _accountInfoRecycler = view.FindViewById<MvxRecyclerView>(Resource.Id.listView);
            _transactionsRecycler = view.FindViewById<MvxRecyclerView>(Resource.Id.transactions_list);
            
            _subheading = view.FindViewById<TextView>(Resource.Id.subHeading);
            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            _title = view.FindViewById<TextView>(Resource.Id.toolbar_title);
            _primaryAccountHolder = view.FindViewById<TextView>(Resource.Id.primaryAccountHolder);
            _header = view.FindViewById(Resource.Id.header);
            _collapsingToolbar = view.FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsingToolbar);
            _appBarLayout = view.FindViewById<AppBarLayout>(Resource.Id.appbar);
            _description = view.FindViewById<TextView>(Resource.Id.description);
            _searchField = view.FindViewById<EditText>(Resource.Id.searchField);
            _searchBar = view.FindViewById<LinearLayout>(Resource.Id.searchBar);
            _noTransactionsLayout = view.FindViewById<LinearLayout>(Resource.Id.noTransactionsLayout);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            _heading = view.FindViewById<TextView>(Resource.Id.heading);
            _headingHorizontalOffset = Resources.GetDimensionPixelSize(Resource.Dimension.label_default_margin);

            // Transaction rows get a bottom shadow placed by the sectionHeader view id, and info
            // rows get a top shadow divider.
            _transactionsRecycler.AddItemDecoration(
                new SectionDividerItemDecoration(
                    Activity, 
                    Resource.Drawable.shadow_drop_bottom, 
                    Resource.Id.sectionHeader)
            );

            _accountInfoRecycler.AddItemDecoration(
                new FirstLastDividerItemDecoration(
                    Activity, 
                    Resource.Drawable.shadow_drop_top, 
                    false, 
                    false)
            );

            // On phones the fragment's own toolbar becomes the activity's action bar, with an up
            // button and no title; on tablets the activity's bar is left as it is.
            if (Resources.GetBoolean(Resource.Boolean.isTablet) == false)
            {
                (Activity as AppCompatActivity).SetSupportActionBar(toolbar);
                (Activity as AppCompatActivity).SupportActionBar.SetDisplayShowTitleEnabled(false);
                (Activity as AppCompatActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            _searchField.FocusChange += OnSearchFocusChanged;
            _searchField.Click += OnSearchFieldClicked;

            // Hands the header view model's state to the host activity through the container
            // captured in OnAttach.
            _accountStateContainer.State = ViewModel.HeaderViewModel.State;
            
            // One tab per title. The selection listener is registered only after the tabs are
            // added, and OnViewCreated opens the transactions tab directly.
            foreach (var title in ViewModel.Titles)
            {
                _tabLayout.AddTab(_tabLayout.NewTab().SetText(title));
            }
            _tabLayout.AddOnTabSelectedListener(this);
            _appBarLayout.OffsetChanged += OnOffsetChanged;
            
            _transactionSuperscript = new AccountTransactionsSuperscriptValueConverter();
            _accountInfoSuperscript = new AccountInfoSuperscriptValueConverter();
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Starts on the transactions tab, which binds its header and hides the info list.
            TabSelected(Transactions);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Detaches the handlers added in OnCreateView so that widgets from the destroyed view
            // no longer call into this fragment.
            _appBarLayout.OffsetChanged -= OnOffsetChanged;
            _searchField.FocusChange -= OnSearchFocusChanged;
            _searchField.Click -= OnSearchFieldClicked;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            if (context is IAccountStateContainer)
                _accountStateContainer = context as IAccountStateContainer;
        }

        public override void OnResume()
        {
            // We don't have a paused state on the tablet version
            _pastFirstView = _pastFirstView && !Resources.GetBoolean(Resource.Boolean.isTablet);
            base.OnResume();
        }

        void OnOffsetChanged(object sender, AppBarLayout.OffsetChangedEventArgs e)
        {
            // The app bar can report the same offset again; returning early skips repeating the
            // alpha and layout work.
            if (_appbarOffset.HasValue && e.VerticalOffset == _appbarOffset.Value)
            {
                return;
            }

            _appbarOffset = e.VerticalOffset;

            float totalScroll = _appBarLayout.TotalScrollRange;
            // Fraction collapsed: with a TotalScrollRange of 300 and a VerticalOffset of -60 this
            // gives 0.2, so the title and header alpha become 0.8.
            float currentOffset = Math.Abs(e.VerticalOffset) / totalScroll;

            // Calculate alphas
            float txtAlpha = 1f - currentOffset;
            _title.Alpha = txtAlpha;
            _header.Alpha = txtAlpha;
            // Fades three times faster: at 0.2 collapsed the alpha is 0.4, and it reaches 0 at one
            // third of the scroll range.
            _primaryAccountHolder.Alpha = 1f - (3 * currentOffset);

            _appbarOffsetPercent = currentOffset;

            // Both converters get the offset, so the heading formatting on either tab follows the
            // collapse.
            _transactionSuperscript.Offset = currentOffset;
            _accountInfoSuperscript.Offset = currentOffset;

            LayoutHeading();
        }

        void OnSearchFocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            // Gaining focus collapses the app bar. OnSearchFieldClicked does the same on click,
            // which also covers taps on a field that already has focus and so raises no focus
            // change.
            if (e.HasFocus)
                _appBarLayout.SetExpanded(false);
        }

        void OnSearchFieldClicked(object sender, EventArgs args)
        {
            _appBarLayout.SetExpanded(false);
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {
            // Reselecting a tab rebinds it just like a new selection; both cases store the
            // position on the view model first.
            ViewModel.TabPosition = tab.Position;
            TabSelected(tab.Position);
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            ViewModel.TabPosition = tab.Position;
            TabSelected(tab.Position);
        }

        public void OnTabUnselected(TabLayout.Tab tab) { }

        protected virtual void TabSelected(int position)
        {
            // The old bindings must be removed first, or the header views would keep getting
            // values from the other tab's header view model.
            ClearBindings();
            // Only positions 0 and 1 change the layout; any other position only clears the header
            // bindings.
            if (position == Transactions)
            {
                _noTransactionsLayout.Visibility = ViewStates.Visible;
                _accountInfoRecycler.Visibility = ViewStates.Gone;
                _transactionsRecycler.Visibility = ViewStates.Visible;
                _searchBar.Visibility = ViewStates.Visible;

                // The heading binds to TextFormatted through the superscript converter; the other
                // three views are plain Text bindings.
                var set = this.CreateBindingSet<AccountDetailFragment<TAccount>, AccountDetailViewModel<TAccount>>();
                set.Bind(
                        _heading).For(v => v.TextFormatted).To(
                        vm => vm.TransactionHeaderViewModel.Heading).WithConversion(_transactionSuperscript, null);
                set.Bind(
                        _description).For("Text").To(
                        vm => vm.TransactionHeaderViewModel.HeadingDescription);
                set.Bind(
                        _subheading).For("Text").To(
                        vm => vm.TransactionHeaderViewModel.SubHeading);
                set.Bind(
                        _primaryAccountHolder).For("Text").To(
                        vm => vm.TransactionHeaderViewModel.PrimaryAccountHolder);
                set.Apply();

                // The help key goes both to the parent fragment's view model, when SetHelpKey
                // finds one, and to the host activity's view model.
                SetHelpKey("ACCOUNTOVERVIEW_TRANSACTIONS");

                ((BaseViewModel)((MvxAppCompatActivity)Activity).ViewModel).HelpKey = "ACCOUNTOVERVIEW_TRANSACTIONS";

            }

            if (position == Infos)
            {
                _noTransactionsLayout.Visibility = ViewStates.Gone;
                _accountInfoRecycler.Visibility = ViewStates.Visible;
                _transactionsRecycler.Visibility = ViewStates.Gone;
                _searchBar.Visibility = ViewStates.Gone;
                // The info tab has no search bar, so the keyboard is hidden in case search still
                // had it open.
                Activity.HideKeyboard();

                var set = this.CreateBindingSet<AccountDetailFragment<TAccount>, AccountDetailViewModel<TAccount>>();
                set.Bind(_heading).For(v => v.TextFormatted).To(vm => vm.HeaderViewModel.Heading).WithConversion(_accountInfoSuperscript, null);
                set.Bind(_description).For("Text").To(vm => vm.HeaderViewModel.HeadingDescription);
                set.Bind(_subheading).For("Text").To(vm => vm.HeaderViewModel.SubHeading);
                set.Bind(_primaryAccountHolder).For("Text").To(vm => vm.HeaderViewModel.PrimaryAccountHolder);
                set.Apply();
                SetHelpKey("ACCOUNTOVERVIEW_ACCOUNTINFO");

                ((BaseViewModel)((MvxAppCompatActivity)Activity).ViewModel).HelpKey = "ACCOUNTOVERVIEW_ACCOUNTINFO";
            }
            // The heading's width changes with its new text, so its position is recomputed in
            // OnPreDraw once it is measured; the listener removes itself there.
            this.View.ViewTreeObserver.AddOnPreDrawListener(this);
        }

        /// <summary>
        /// Unbinding all the Heading of this fragment
        /// </summary>
        private void ClearBindings()
        {
            this.BindingContext.ClearBindings(_heading);
            this.BindingContext.ClearBindings(_subheading);
            this.BindingContext.ClearBindings(_description);
            this.BindingContext.ClearBindings(_primaryAccountHolder);
        }

        /// <summary>
        /// Sets the HelpKey of the parent Activity to trigger the correct Screen when Help is pressed
        /// </summary>
        private void SetHelpKey(string helpKey)
        {
            // Leaves the help key unchanged unless there is a parent AldevoFragment whose view
            // model is a BaseViewModel.
            if (!(ParentFragment is AldevoFragment))
                return;

            if (!((ParentFragment as AldevoFragment).ViewModel is BaseViewModel))
                return;

            ((BaseViewModel)(ParentFragment as AldevoFragment).ViewModel).HelpKey = helpKey;
        }
        #region Handle Pre-Draw Event

        public bool OnPreDraw()
        {
            // Returning true lets the frame draw; without a view there is nothing to lay out.
            if (View == null)
                return true;

            // Removing the listener makes this one pass per TabSelected call; after that the
            // heading moves through OnOffsetChanged.
            this.View.ViewTreeObserver.RemoveOnPreDrawListener(this);

            LayoutHeading();

            return true;
        }


        /// <summary>
        /// Moves the heading from centred and lowered when the bar is expanded to the left margin
        /// at the top when it is collapsed. With a view width of 1080, a heading width of 400 and a
        /// margin of 32, _expandedX is 540 - 200 - 32 = 308. Expanded, X is 32 + 308 = 340
        /// (centred). Half collapsed, X is 32 + 154 = 186 and Y is half of _expandedY. Fully
        /// collapsed, X is 32 and Y is 0.
        /// </summary>
        private void LayoutHeading()
        {
            // Get Positions
            _expandedX = ((this.View.Width / 2) - (_heading.Width / 2)) - _headingHorizontalOffset;

            // Add offsets
            var newX = _headingHorizontalOffset + ((1f - _appbarOffsetPercent) * _expandedX);
            _heading.SetX(newX);
            _heading.SetY((1f - _appbarOffsetPercent) * _expandedY);
            // Invalidate and RequestLayout make the moved heading redraw right away.
            _heading.Invalidate();
            _heading.RequestLayout();
        }
        #endregion
    }
}
