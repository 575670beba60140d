/*
 * Hosts the main tabbed dashboard: a ViewPager whose pages are built from
 * DashboardViewModel.TabPages, kept in step with a bottom navigation bar in both directions. The
 * activity also holds the current AccountState, repaints the window background for it, and tells
 * IAccountStateContainer listeners when the state changes. Toolbar help, message and sign-off
 * controls are bound to view-model commands when the options menu is created. On each page change,
 * the activity refreshes analytics, the help key and the toolbar header.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Support.Design.BottomNavigation;
using Android.Support.Design.Widget;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Android.Widget;

using MvvmCross.Platform;

using MvvmCross.Core.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform.Converters;

using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Settings;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Fragments;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings;
using System.Globalization;

namespace SelvaVan.Droid.Activities.Dashboard
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.DashboardActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait
    )]
    [MvxActivityPresentation]
    public sealed class DashboardActivity : AldevoActivity<DashboardViewModel>, IAccountStateContainer
    {
        /// <summary>
        /// Turns an unread-message count into a bool. The binding in OnCreateOptionsMenu refers to
        /// it by the name MessageCountVisibility. For example, 0 or any negative count gives false,
        /// and 3 gives true.
        /// </summary>
        public sealed class MessageCountVisibilityValueConverter : MvxValueConverter<int>
        {
            protected override object Convert(int value, Type targetType, object parameter, CultureInfo culture)
            {
                return value > 0;
            }
        }

        /// <summary>
        /// Position of the accounts page in the pager. Back navigation and the toolbar header
        /// switch both compare against this value.
        /// </summary>
        private const int AccountTabPosition = 0;

        private CoordinatorLayout _coordinatorLayout;
        private Android.Support.V7.Widget.Toolbar _toolbar;

        private ViewPager _viewPager;
        private MvxCachingFragmentStatePagerAdapter _pagerAdapter;

        private BottomNavigationView _bottomNavigationView;

        private View _acctBalWrapper;
        private TextView _toolbarTitle;

        /// <summary>
        /// Starts as Asset, matching the background set in OnCreate.
        /// </summary>
        private AccountState _State = AccountState.Asset;

        /// <summary>
        /// Raised only when the state actually changes, never when the same state is set again.
        /// </summary>
        public event Action<AccountState> AccountStateChanged;


        protected override int LayoutResource => Resource.Layout.dashboard_activity;


        protected override int MenuResource => Resource.Menu.dashboard;


        public AccountState State
        {
            get => _State;
            // Every assignment repaints the window background, even when the value is unchanged.
            set => SetAccountState(value);
        }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _coordinatorLayout = FindViewById<CoordinatorLayout>(Resource.Id.dashboard_coordinator_layout);

            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            _viewPager = FindViewById<ViewPager>(Resource.Id.view_pager);
            _bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation_view);

            _acctBalWrapper = FindViewById(Resource.Id.acct_bal_wrapper);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);

            _bottomNavigationView.LabelVisibilityMode = LabelVisibilityMode.LabelVisibilityLabeled;
            _bottomNavigationView.ItemIconTintList = null;
            _bottomNavigationView.NavigationItemSelected += BottomNavigationItemSelectedListener;

            // Applied before any page is shown, so the window matches the initial Asset state.
            SetWindowBackground(AccountState.Asset);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            var viewLocator = Mvx.Resolve<IMvxViewsContainer>();

            // The order in which TabPages is enumerated becomes the page order. The bottom
            // navigation switches map positions 0 to 4 onto fixed item ids, so that order has to
            // match.
            var fragmentsInfo = new List<MvxViewPagerFragmentInfo>(DashboardViewModel.TabPages.Keys.Count);
            foreach (var tabPage in DashboardViewModel.TabPages)
            {
                var viewType = viewLocator.GetViewType(tabPage.Key);

                // The view model type's full name is the fragment tag. OnPageSelected looks the
                // fragment up again by this same tag, so the two must stay identical.
                var tag = tabPage.Key.FullName;

                var fragInfo = new MvxViewPagerFragmentInfo(tabPage.Value, tag, viewType, tabPage.Key, null);

                fragmentsInfo.Add(fragInfo);
            }

            // Setting the off-screen limit to the page count keeps every page loaded at all times
            // instead of recreating pages on swipe.
            _viewPager.OffscreenPageLimit = fragmentsInfo.Count;

            _pagerAdapter = new MvxCachingFragmentStatePagerAdapter(this, SupportFragmentManager, fragmentsInfo);

            _viewPager.Adapter = _pagerAdapter;

            _viewPager.PageSelected += OnPageSelected;
        }


        /// <summary>
        /// The background is applied before the comparison, so re-setting the current state still
        /// refreshes the window. The stored value and the event change only on a real transition.
        /// </summary>
        private void SetAccountState(AccountState state)
        {
            SetWindowBackground(state);

            if (state != State)
            {
                _State = state;
                AccountStateChanged?.Invoke(state);
            }
        }

        
        protected override void OnResume()
        {
            base.OnResume();
            // Analytics for the visible tab is sent on every resume, as well as on page changes.
            ViewModel.SendAnalyticsInfoForTab(_viewPager.CurrentItem);
        }


        protected override void OnDestroy()
        {
            // Handlers are detached before the base teardown so they cannot fire on a destroyed
            // activity.
            _viewPager.PageSelected -= OnPageSelected;
            _bottomNavigationView.NavigationItemSelected -= BottomNavigationItemSelectedListener;

            base.OnDestroy();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The controls are looked up in the activity's view hierarchy, not in the menu. Each
            // call to this method creates a new binding set for them.
            var bindingSet = this.CreateBindingSet<DashboardActivity, DashboardViewModel>();

            // help button
            var helpButton = FindViewById<ImageView>(Resource.Id.help_btn);
            bindingSet.Bind(helpButton).For("Click").To(vm => vm.HelpButtonAction.Action);

            // message button
            var msgButton = FindViewById<View>(Resource.Id.msg_button_relative_layout);
            var buttonText = msgButton.FindViewById<TextView>(Resource.Id.msg_button_text);
            var iconImageView = msgButton.FindViewById<ImageView>(Resource.Id.inbox_btn);


            msgButton.ContentDescription = GetString(Resource.String.accessibility_message_center);

            bindingSet.Bind(buttonText).For("Text").To(vm => vm.MessageButtonAction.Title);
            bindingSet.Bind(iconImageView).For("Visibility").To(vm => vm.MessageCount)
                                  .WithConversion("MessageCountVisibility", null)
                                  .WithConversion("Visibility", null);
            bindingSet.Bind(msgButton).For("Click").To(vm => vm.MessageButtonAction.Action);

            // user profile
            var buttonSignOffUser = FindViewById<TextView>(Resource.Id.signoffTextView);
            bindingSet.Bind(buttonSignOffUser).For("Text").To(vm => vm.SignOffUserCommand.Title);
            bindingSet.Bind(buttonSignOffUser).For("Click").To(vm => vm.SignOffUserCommand.Action);

            bindingSet.Apply();

            // Returning true lets the menu be displayed.
            return true;
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_messages)
            {
                // The messages menu item opens the message center. Other items fall through to the
                // base handling.
                ViewModel.DoMessageCenter();
                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }


        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs args)
        {
            // Reapplies the current state's background. Because the state is unchanged,
            // AccountStateChanged is not raised.
            SetAccountState(State);

            this.HideKeyboard();

            ViewModel.SendAnalyticsInfoForTab(args.Position);

            // Looks up the page's info by position. For example, position 2 gives the third entry
            // added in OnCreate.
            var fragInfo = _pagerAdapter.FragmentsInfo.ElementAt(args.Position);
            // Null if no fragment exists under that tag yet or it is not a AldevoFragment;
            // HelpKey and the toolbar title then become null.
            var fragment = SupportFragmentManager.FindFragmentByTag(fragInfo.Tag) as AldevoFragment;
            ViewModel.HelpKey = (fragment?.ViewModel as SelvaVan.Core.ViewModels.BaseViewModel)?.HelpKey;

            // The accounts page shows the balance area instead of a text title. Every other page
            // shows the fragment view model's Title.
            if (args.Position == AccountTabPosition)
            {
                _acctBalWrapper.Visibility = ViewStates.Visible;
                _toolbarTitle.Visibility = ViewStates.Gone;
            }
            else
            {
                _acctBalWrapper.Visibility = ViewStates.Gone;
                _toolbarTitle.Visibility = ViewStates.Visible;

                _toolbarTitle.Text = (fragment?.ViewModel as SelvaVan.Core.ViewModels.BaseViewModel)?.Title;
            }

            // Setting SelectedItemId raises NavigationItemSelected, and its handler sets the pager
            // to this same position.
            SelectBottomNavigationItem(args.Position);
        }

        public bool Close(IMvxViewModel viewModel)
        {
            // Always reports that nothing was closed.
            return false;
        }

        public override void OnBackPressed()
        {
            // From any later tab, Back first returns to the accounts tab. From the accounts tab it
            // runs the sign-off command instead of leaving the activity directly.
            if (_viewPager.CurrentItem > AccountTabPosition)
            {
                _viewPager.CurrentItem = AccountTabPosition;
            }
            else if (_viewPager.CurrentItem == AccountTabPosition)
            {
                ViewModel.SignOffUserCommand.Action.Execute(null);
            }
            else
            {
                base.OnBackPressed();
            }
        }


        /// <summary>
        /// Liability gets the loan background; Asset, Mortgage and any other value use the primary
        /// one.
        /// </summary>
        public void SetWindowBackground(AccountState state)
        {
            var drawableResId = Resource.Drawable.background_primary;
            switch (state)
            {
                case AccountState.Liability:
                    drawableResId = Resource.Drawable.background_loan;
                    break;
                case AccountState.Asset:
                    drawableResId = Resource.Drawable.background_primary;
                    break;
                case AccountState.Mortgage:
                    drawableResId = Resource.Drawable.background_primary;
                    break;
            }

            this.SetWindowBackgroundDrawable(drawableResId);
        }

        /// <summary>
        /// Maps bottom navigation ids to pager positions 0 to 4. Any unknown id falls back to the
        /// accounts page.
        /// </summary>
        private void BottomNavigationItemSelectedListener(object sender, BottomNavigationView.NavigationItemSelectedEventArgs args)
        {
            switch (args.Item.ItemId)
            {
                case Resource.Id.action_dashboard:
                    _viewPager.CurrentItem = 0;
                    break;
                case Resource.Id.action_transfer:
                    _viewPager.CurrentItem = 1;
                    break;
                case Resource.Id.action_payments:
                    _viewPager.CurrentItem = 2;
                    break;
                case Resource.Id.action_settings:
                    _viewPager.CurrentItem = 3;
                    break;
                case Resource.Id.action_more:
                    _viewPager.CurrentItem = 4;
                    break;
                default:
                    _viewPager.CurrentItem = 0;
                    break;
            }
        }

        /// <summary>
        /// The reverse of the navigation mapping. Any position outside 0 to 4 selects the dashboard
        /// item.
        /// </summary>
        private void SelectBottomNavigationItem(int position)
        {
            switch (position)
            {
                case 0:
                    _bottomNavigationView.SelectedItemId = Resource.Id.action_dashboard;
                    break;
                case 1:
                    _bottomNavigationView.SelectedItemId = Resource.Id.action_transfer;
                    break;
                case 2:
                    _bottomNavigationView.SelectedItemId = Resource.Id.action_payments;
                    break;
                case 3:
                    _bottomNavigationView.SelectedItemId = Resource.Id.action_settings;
                    break;
                case 4:
                    _bottomNavigationView.SelectedItemId = Resource.Id.action_more;
                    break;
                default:
                    _bottomNavigationView.SelectedItemId = Resource.Id.action_dashboard;
                    break;
            }
        }
    }
}
