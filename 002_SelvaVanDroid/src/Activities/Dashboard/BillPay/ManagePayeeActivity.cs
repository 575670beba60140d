/*
 * Shows a payee screen with two tab panes, one holding a details list and one a payment history
 * list. Tabs come from ViewModel.Titles. Every selection or reselection goes through TabSelected,
 * which swaps the visible wrapper view and reports the position to the view model, and OnResume
 * reports the current tab again. PaymentHistoryHeaderViewModel is a bindable row that holds a
 * section title.
 */
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
	[Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
		WindowSoftInputMode=Android.Views.SoftInput.AdjustResize)]
    public class ManagePayeeActivity : AldevoActivity<ManagePayeeViewModel>, TabLayout.IOnTabSelectedListener
	{
		/// <summary>
		/// These are tab positions in the order ViewModel.Titles adds the tabs: the first title
		/// shows the details pane and the second shows the history pane.
		/// </summary>
		private const int Manage=0;
		private const int History=1;
		private TabLayout _tabLayout;
		private MvxRecyclerView _recyclerPayeeInfo;
		private MvxRecyclerView _recyclerHistory;
		private global::Android.Views.View _managePayeeWrapperInfo;
		private global::Android.Views.View _managePayeeWrapperHistory;

        protected override int LayoutResource => Resource.Layout.ManagePayeeScreen;

		protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);

			_recyclerPayeeInfo = FindViewById<MvxRecyclerView>(Resource.Id.recyclerManagePayeeInfo);
			_recyclerPayeeInfo.AddItemDecoration(new FirstLastDividerItemDecoration(this, Resource.Drawable.line_divider));

			_recyclerHistory = FindViewById<MvxRecyclerView>(Resource.Id.recyclerPaymentHistory);
            // The history list's decoration is given the header text view id used by the section
            // header rows.
            _recyclerHistory.AddItemDecoration(new SectionDividerItemDecoration(this, Resource.Drawable.line_divider, Resource.Id.paymentHistoryViewModelHeader_txtHeader));
			_tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
			// The listener is registered before any tab is added. TabLayout selects the first tab
			// it receives, so TabSelected(0) runs inside the loop below and sets the starting pane
			// visibility.
			_tabLayout.AddOnTabSelectedListener(this);
			_managePayeeWrapperInfo=FindViewById<global::Android.Views.View>(Resource.Id.managePayeeWrapperInfo);
			_managePayeeWrapperHistory = FindViewById<global::Android.Views.View>(Resource.Id.managePayeeWrapperHistory);

			foreach (var title in ViewModel.Titles)
			{
				_tabLayout.AddTab(_tabLayout.NewTab().SetText(title));
			}

			
		}
		public void OnTabReselected(TabLayout.Tab tab)
		{
			// Reselecting the current tab repeats the visibility switch and sends the analytics
			// call again.
			TabSelected(tab.Position);
		}

		public void OnTabSelected(TabLayout.Tab tab)
		{
			TabSelected(tab.Position);
		}

		public void OnTabUnselected(TabLayout.Tab tab)
		{
		}

		private void TabSelected(int position)
        {
			// Positions other than 0 and 1, such as a third title, leave both panes as they are
			// but are still reported.
			switch (position)
			{
				case Manage:
					_managePayeeWrapperHistory.Visibility = global::Android.Views.ViewStates.Gone;
					_managePayeeWrapperInfo.Visibility = global::Android.Views.ViewStates.Visible;
					break;
				case History:
                    _managePayeeWrapperInfo.Visibility = global::Android.Views.ViewStates.Gone;
                    _managePayeeWrapperHistory.Visibility = global::Android.Views.ViewStates.Visible;
					break;
			}
			ViewModel.SendAnalyticsInfoForTab(position);
		}
        protected override void OnResume()
        {
            base.OnResume();
            // Reports the current tab each time the screen comes back to the foreground. With no
            // tabs, SelectedTabPosition is -1 and that value is passed on.
            ViewModel.SendAnalyticsInfoForTab(_tabLayout.SelectedTabPosition);
        }
        protected override void OnDestroy()
		{
			// This runs before base.OnDestroy, while the activity is still intact.
			ViewModel.UnsubscribeAll();
			base.OnDestroy();
		}
	}

	/// <summary>
	/// SetProperty raises a change notification only when the new text differs, so setting the same
	/// header again does nothing.
	/// </summary>
	public class PaymentHistoryHeaderViewModel:MvxViewModel

	{   string _Header;
		public string Header
		{
			get { return _Header; }
			set { SetProperty(ref _Header, value); }
		}
		public PaymentHistoryHeaderViewModel(string Title)
		{
			Header = Title;

		}
	}
}
