/*
 * Shows the transfer accounts list with pull-to-refresh, installing the layout's own toolbar as
 * the action bar with its title hidden and an up arrow shown.
 */
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class TransferAccountsActivity : AldevoActivity<TransferAccountsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.TransferAccountsScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            
			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			// SupportActionBar is usable on the next lines only after this call assigns the
			// toolbar.
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			// The title is hidden, so any heading must come from the layout itself rather than
			// from the action bar.
			SupportActionBar.SetDisplayShowTitleEnabled(false);

            SwipeRefreshLayout refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            // The refresh spinner cycles through these two colours in the order given.
            refreshLayout.SetColorSchemeResources(Resource.Color.primaryDarkColor, Resource.Color.lineColor);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
        }
    }
}
