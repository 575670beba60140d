/*
 * Screen listing the transfer accounts to manage in a bound recycler, with a title, an up button
 * and the blue background.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount
{
    [Activity(
         Name = "selvavan.droid.activities.dashboard.transfers.addaccount.ManageTransferAccountActivity",
         Theme = "@style/TransparentStatusBar",
         ScreenOrientation = ScreenOrientation.Behind
     )]
    public class ManageTransferAccountActivity : AldevoActivity<ManageTransferAccountViewModel>
    {
        protected override int LayoutResource => Resource.Layout.manage_transfer_account;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.BindToolbarTitle<ManageTransferAccountViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The view is looked up by its id in manage_transfer_account. If the layout had no
            // recycler with that id, the result would be null and the next call would throw.
            var recycler = FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.recycler);
			// Adds a FirstLastDividerItemDecoration drawn with divider_transfer_manage and passes
			// both boolean flags as true.
			recycler.AddItemDecoration(new FirstLastDividerItemDecoration(this, Resource.Drawable.divider_transfer_manage, true, true));

            this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
        }
    }
}
