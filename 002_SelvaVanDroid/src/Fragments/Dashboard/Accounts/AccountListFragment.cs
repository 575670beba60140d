/*
 * Shows the account list: a recycler whose row layout is picked from each row view model's type, a
 * fragment that wires drag-to-reorder, pull-to-refresh colours and header text bindings, and a
 * scroll behaviour that fades a balance bar in as the first row scrolls away. On every vertical
 * nested scroll and on resume, CoordinateBalanceViews measures how far the first account row has
 * moved and sets the alpha and Y of both the bar and that row's balance view. On tablets the
 * fragment also binds LoadingFinished to Accounts, so once rows arrive it either runs the select
 * command on the first account or restores a saved selection. The auto-selected flag and last
 * selected index survive recreation through the saved-state bundle.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;
using Android.Support.V4.View;
using Android.Support.V7.Widget.Helper;
using Android.Support.Design.Widget;
using Android.Util;
using SelvaVan.Droid.Views;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    #region AccountInfoTemplateSelector
    public class AccountInfoTemplateSelector : MvxTemplateSelector<AccountInfoViewModel>
    {
        #region View Type Constants
        /// <summary>
        /// View type numbers returned by SelectItemViewType and turned back into layouts by
        /// GetItemLayoutId; the two methods must agree on them.
        /// </summary>
        private const int ActionableInfo = 0;
        private const int Info = 1;
        private const int MicrAccountNumber = 2;
        #endregion

        #region Overrides
        /// <summary>
        /// Any number other than the three constants throws, so a new row type needs a case here as
        /// well as in SelectItemViewType.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case MicrAccountNumber:
                    return Resource.Layout.row_view_micr_number;
                case Info:
                    return Resource.Layout.row_view_info;
                case ActionableInfo:
                    return Resource.Layout.row_view_actionable_info;
                default:
                    throw new MvxException(string.Concat("Did not recognize item type ", fromViewType));
            }
        }

        /// <summary>
        /// Checks run most specific first; any other non-null item gets the plain Info layout.
        /// </summary>
        protected override int SelectItemViewType(AccountInfoViewModel forItemObject)
        {
            if (forItemObject is MicrNumberViewModel)
                return MicrAccountNumber;
            if (forItemObject is ActionableAccountInfoViewModel)
                return ActionableInfo;
            if (forItemObject != null)
                return Info;
            throw new MvxException(string.Concat("Did not recognize RowViewModel type ", forItemObject.GetType()));
        }
        #endregion
    }
    #endregion

    #region AccountListFragment
    /// <summary>
    /// Shown in master_container while hosted by AccountsFragment.
    /// </summary>
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.master_container, FragmentHostViewType = typeof(AccountsFragment))]
    [Register("AccountListFragment")]
    public class AccountListFragment : AldevoFragment<AccountListViewModel>, IListItemMove
    {
        protected override int LayoutResource => Resource.Layout.fragment_account_list;

        #region Fields
        private AccountListRecyclerView _recycler;
        private MvxSwipeRefreshLayout _swipeRefreshLayout;
        private View _acctBalWrapper;
        private TextView _acctBalLabel;
        private TextView _acctBalBalance;
        /// <summary>
        /// Resolved in OnCreate; LoadingFinished skips auto-selection while the registry reports a
        /// pending link.
        /// </summary>
        private IDeepLinkRegistry<AccountLink> _deepLinkRegistry;
        private bool _tablet;
        /// <summary>
        /// True once the first account has been auto-selected on a tablet; when restored as true,
        /// later loads re-mark a row instead of running the select command again.
        /// </summary>
        private bool _loadingFinished;
        /// <summary>
        /// Tablet-only selection index, captured in OnPause or restored from the bundle, and
        /// reapplied by LoadingFinished.
        /// </summary>
        private int _lastSelectedIndex;
        #endregion

        #region Fragment Lifecycle
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Log.Debug(nameof(AccountListFragment), "OnCreate");
            _deepLinkRegistry = Mvx.Resolve<IDeepLinkRegistry<AccountLink>>();
            _tablet = Resources.GetBoolean(Resource.Boolean.isTablet);

            // On recreation the maintenance notice is turned off and the previous selection state
            // is restored.
            if (savedInstanceState != null)
            {
                ViewModel.ShouldShowSystemMaintenance = false;
                _loadingFinished = savedInstanceState.GetBoolean("loadingFinished");
                _lastSelectedIndex = savedInstanceState.GetInt("lastSelectedIndex");
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            Log.Debug(nameof(AccountListFragment), "OnViewCreated");
            _recycler = view.FindViewById<AccountListRecyclerView>(Resource.Id.recycler);
            _recycler.AddItemDecoration(new AccountListItemDecoration(Activity));
            _recycler.HasFixedSize = true;

            var adapter = _recycler.Adapter;
            // The touch helper and this fragment are both handed to the adapter, so drags go
            // through the helper and moves are reported back through OnItemMoved.
            var touchHelper = new ItemTouchHelper(new AccountListItemTouchHelperCallback(adapter));
            touchHelper.AttachToRecyclerView(_recycler);
            adapter.SetItemTouchHelper(touchHelper);
            adapter.SetItemMoveDelegate(this);

            // The balance bar is looked up on the Activity, not in this fragment's view, so it
            // lives in the host layout and must exist there.
            _acctBalWrapper = this.Activity.FindViewById(Resource.Id.offers_container);
            _acctBalLabel = _acctBalWrapper.FindViewById<TextView>(Resource.Id.acct_bal_label);
            _acctBalBalance = _acctBalWrapper.FindViewById<TextView>(Resource.Id.acct_bal_bal);
            _swipeRefreshLayout = view.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.content_container);

            // initial setup of views so we do not need to touch if we don't scroll
            _acctBalWrapper.Alpha = 0.0f;
            _acctBalWrapper.SetY(_acctBalWrapper.Height);

            // end initial setup ------- //
            var behavior = new AccountListScrollBehavior(_acctBalWrapper, _recycler);
            (_swipeRefreshLayout.LayoutParameters as CoordinatorLayout.LayoutParams).Behavior = behavior;

            var set = this.CreateBindingSet<AccountListFragment, AccountListViewModel>();
            set.Bind(_acctBalBalance).For(nameof(TextView.Text)).To(vm => vm.HeaderViewModel.Heading);
            set.Bind(_acctBalLabel).For(nameof(TextView.Text)).To(vm => vm.HeaderViewModel.HeadingDescription);
            set.Apply();

            view.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.content_container)
                .SetColorSchemeResources(Resource.Color.brandBlueLight, Resource.Color.brandOrangeDark);

            if (_tablet)
            {
                var bindingSet = this.CreateBindingSet<AccountListFragment, AccountListViewModel>();
                // LoadingFinished has only a setter; each change to Accounts passes through the
                // FinishedLoadingRowViewModels converter and pushes a bool into it.
                bindingSet.Bind(this).For(nameof(LoadingFinished)).To(vm => vm.Accounts).OneWay().WithConversion("FinishedLoadingRowViewModels");
                bindingSet.Apply();

                // Loading the detail is started only on first creation; a recreated fragment
                // relies on its restored state instead.
                if (savedInstanceState == null)
                {
                    ViewModel.InitiateLoadingDetail();
                }
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // No scroll event fires on resume, so the bar is synced to the current scroll position
            // here.
            AccountListBalanceViewHelper.CoordinateBalanceViews(_acctBalWrapper, _recycler);
        }

        public override void OnPause()
        {
            base.OnPause();

            // Remembers the tablet selection so LoadingFinished can restore it when the list is
            // rebound.
            if (_tablet && ViewModel?.Accounts != null)
                _lastSelectedIndex = ViewModel.Accounts.GetSelectedItemIndex();
        }

        /// <summary>
        /// Acts only when the value is true, on a tablet, with no pending deep link and at least
        /// one account. The first time it runs AccountSelectedCommand on account 0 and sets the
        /// flag; afterwards it only marks the remembered row as Selected, falling back to row 0
        /// when the list has shrunk, e.g. with 3 accounts and index 5 it selects account 0.
        /// </summary>
        public bool LoadingFinished { set
            {
                if (value && Resources.GetBoolean(Resource.Boolean.isTablet) && !_deepLinkRegistry.HasLink
                    && ViewModel.Accounts?.Count > 0)
                {
                    if (_loadingFinished)
                    {
                        if (ViewModel.Accounts.Count > _lastSelectedIndex)
                        {
                            ViewModel.Accounts[_lastSelectedIndex].Selected = true;
                        }
                        else
                        {
                            ViewModel.Accounts[0].Selected = true;
                        }
                    }
                    else
                    {
                        ViewModel.AccountSelectedCommand.Execute(ViewModel.Accounts[0]);
                        _loadingFinished = true;
                    }
                }
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("loadingFinished", _loadingFinished);
            // Saves the selection read from the list now, not _lastSelectedIndex, and 0 when
            // Accounts is null.
            outState.PutInt("lastSelectedIndex", ViewModel.Accounts?.GetSelectedItemIndex() ?? 0);
        }
        #endregion

        /// <summary>
        /// Called through the adapter after a drag reorder so the new order is sent on.
        /// </summary>
        public void OnItemMoved()
        {
            ViewModel.SendCurrentOrder();
        }
    }
    #endregion

    #region AccountListScrollBehavior
    /// <summary>
    /// Attached to the swipe-refresh layout so nested scrolling of the account list moves the
    /// balance bar.
    /// </summary>
    public class AccountListScrollBehavior : CoordinatorLayout.Behavior
    {
        private readonly View _acctBalWrapper;
        private readonly AccountListRecyclerView _recyclerView;

        public AccountListScrollBehavior(View acctBalWrapper, AccountListRecyclerView recyclerView)
        {
            _acctBalWrapper = acctBalWrapper;
            _recyclerView = recyclerView;
        }

        public override bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes, int type)
        {
            // Accepts the nested scroll only when the axes value equals the vertical flag;
            // otherwise OnNestedScroll is not called for it.
            return axes == ViewCompat.ScrollAxisVertical;
        }

        public override void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int type)
        {
            base.OnNestedScroll(coordinatorLayout, child, target, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, type);
            AccountListBalanceViewHelper.CoordinateBalanceViews(_acctBalWrapper, _recyclerView);
        }
    }
    #endregion

    #region AccountListBalanceViewHelper
    public static class AccountListBalanceViewHelper
    {
        /// <summary>
        /// Changes nothing unless the first visible child is an account_list_item row whose first
        /// child (its balance view) exists and a bar view is given.
        /// </summary>
        public static void CoordinateBalanceViews(View toolbarBalanceWrapper, AccountListRecyclerView recyclerView)
        {
            var firstRowView = recyclerView?.GetChildAt(0) as ViewGroup;

            if (firstRowView != null && firstRowView is ViewGroup && firstRowView.Id == Resource.Id.account_list_item && toolbarBalanceWrapper != null)
            {
                var firstRowBalanceView = firstRowView?.GetChildAt(0);

                if (firstRowBalanceView != null)
                {
                    float toolbarAlpha = 0f;
                    float balanceAlpha = 1f;
                    float toolbarYPosition = 0f;
                    // With the row at Y 0 this is 100; as the row scrolls up by part of its height
                    // the value falls, e.g. height 200 and Y -50 gives 75.
                    float percentOfBalanceVisible = GetPercentageOfVisibleArea(firstRowView);

                    if (percentOfBalanceVisible < 0)
                    {
                        toolbarAlpha = 1f;
                        balanceAlpha = 0f;
                        toolbarYPosition = 0f;
                    }
                    else if (percentOfBalanceVisible > 100)
                    {
                        toolbarAlpha = 0f;
                        balanceAlpha = 1f;
                        // Same placement as the initial setup in OnViewCreated: bar hidden at an
                        // offset of its own height.
                        toolbarYPosition = toolbarBalanceWrapper.Height;
                    }
                    else
                    {
                        // At 75 the bar gets alpha 0.25, the row balance 0.75 and the bar moves to
                        // 0.75 of its height, so it slides in as the row's balance fades out.
                        toolbarAlpha = (100 - percentOfBalanceVisible) / 100;
                        balanceAlpha = (percentOfBalanceVisible) / 100;
                        toolbarYPosition = Java.Lang.Math.Abs((percentOfBalanceVisible) / 100 * toolbarBalanceWrapper.Height);
                    }

                    toolbarBalanceWrapper.Alpha = toolbarAlpha;
                    firstRowBalanceView.Alpha = balanceAlpha;
                    toolbarBalanceWrapper.SetY(toolbarYPosition);
                }
            }
        }

        /// <summary>
        /// Returns 0 for a null view; otherwise |(|Y| / Height × 100) − 100|.
        /// </summary>
        public static float GetPercentageOfVisibleArea(ViewGroup view)
        {
            if (view == null)
            {
                return 0f;
            }

            return Java.Lang.Math.Abs(Java.Lang.Math.Abs(view.GetY()) / view.Height * 100 - 100);
        }
    }
    #endregion

    #region AccountListRecyclerView widget
    /// <summary>
    /// Registered Java name lets layout XML inflate this class.
    /// </summary>
    [Register("selvavan.droid.fragments.dashboard.accounts.AccountListRecyclerView")]
    public class AccountListRecyclerView : AldevoRecyclerView
    {
        #region Constructors
        /// <summary>
        /// Used by the runtime when wrapping an existing Java instance.
        /// </summary>
        public AccountListRecyclerView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The XML constructors always create an AccountListAdapter, which the typed Adapter getter
        /// relies on.
        /// </summary>
        public AccountListRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, new AccountListAdapter())
        {

        }

        public AccountListRecyclerView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs, defStyle, new AccountListAdapter())
        {
        }

        public AccountListRecyclerView(Context context, IAttributeSet attrs, int defStyle, AldevoRecyclerAdapter adapter) : base(context, attrs, defStyle, adapter)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hides the base Adapter with a typed view; the getter casts whatever adapter the base
        /// holds.
        /// </summary>
        public new AccountListAdapter Adapter
        {
            get => (AccountListAdapter)base.Adapter;
            set => base.Adapter = value;
        }

        /// <summary>
        /// Forwarded to the adapter, which holds the loading state.
        /// </summary>
        public bool IsLoading
        {
            get => Adapter.IsLoading;
            set => Adapter.IsLoading = value;
        }

        /// <summary>
        /// Forwarded to the adapter as well.
        /// </summary>
        public object SwipeArea
        {
            get => Adapter.SwipeArea;
            set => Adapter.SwipeArea = value;
        }
        #endregion
    }
    #endregion
}
