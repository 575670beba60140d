/*
 * Shows a single transaction's detail page. It only sets up the toolbar, with an up button and no
 * title, and the gradient window background.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Activities;
using static Android.Resource;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
	/// <summary>
	/// SingleTop reuses the instance already at the top of the task instead of stacking a second
	/// copy of this page.
	/// </summary>
	[Activity(Theme = "@style/TransparentStatusBar", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Behind, Name = "selvavan.droid.activities.dashboard.accounts.TransactionDetailActivity")]
    public class TransactionDetailActivity : AldevoActivity<TransactionDetailViewModel>
    {
		protected override int LayoutResource => Resource.Layout.TransactionDetailPage;

		protected override void OnCreate(Bundle bundle)
        {
			base.OnCreate(bundle);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			SupportActionBar.SetDisplayShowTitleEnabled(false);
			this.SetWindowBackgroundDrawable(Resource.Drawable.common_bg_gradient);
        }
    }
}
