/*
 * Hosts the balance preview screen for BalancePreviewViewModel. After the base class sets up the
 * layout, OnCreate lets the window extend under the system UI, installs the toolbar as the action
 * bar with its title hidden, and styles the page swiper and the pull-to-refresh spinner.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Utilities;

namespace SelvaVan.Droid.Activities.Login
{
    [Activity(Theme = "@style/AppTheme.Blue"
        , ScreenOrientation = ScreenOrientation.Behind)]
    public sealed class BalancePreviewActivity : AldevoActivity<BalancePreviewViewModel>
	{
		protected override int LayoutResource => Resource.Layout.screen_balancepreview;

		protected override bool HelpEnabled => false;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.WindowIgnoreSystemUI();

			var toolBar = FindViewById<Toolbar>(Resource.Id.toolbar);

			SetSupportActionBar(toolBar);

			// Hide title on toolbar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			var pager = FindViewById<ViewPager>(Resource.Id.pager);

			// An 8 dp gap, converted to pixels for the current screen density, separates adjacent
			// pages.
			pager.PageMargin = ViewUtilities.DpToPx(8);

			// With clipping to padding turned off, pages can draw into the pager's padding area
			// instead of being cut off at its edge.
			pager.SetClipToPadding(false);

			var swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

			swipeRefreshLayout.SetColorSchemeResources(Resource.Color.green, Resource.Color.material_blue);
		}
	}
}
