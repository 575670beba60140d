/*
 * Shows a scheduled transfer for review as a recycler list on the ReviewScheduledTransferScreen,
 * with a bound toolbar title, an up arrow and the window background.
 */
using Android.App;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.Manage
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class ReviewScheduledTransferActivity : AldevoActivity<ReviewScheduledTransferViewModel>
    {
        protected override int LayoutResource => Resource.Layout.ReviewScheduledTransferScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.BindToolbarTitle<ReviewScheduledTransferViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The list is looked up after base.OnCreate, because the lookup needs the screen's
            // views to exist.
            RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerReviewScheduledTransfer);
            // This passes true as the third argument, where ManagePaymentActivity passes false
            // with the same transparent drawable, so the two lists are decorated differently.
            recyclerView.AddItemDecoration(new FirstLastDividerItemDecoration(this, Resource.Drawable.line_transparent, true));

            this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
        }
    }
}
