/*
 * Lists a payment's details in a recycler on the ManagePaymentScreen, after the usual background,
 * toolbar title and up-arrow setup for ManagePaymentViewModel.
 */
using Android.App;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class ManagePaymentActivity : AldevoActivity<ManagePaymentViewModel>
    {
        protected override int LayoutResource => Resource.Layout.ManagePaymentScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<ManagePaymentViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            // The view is held as a plain RecyclerView because only AddItemDecoration is needed
            // from it.
            RecyclerView recycler = FindViewById<MvxRecyclerView>(Resource.Id.recyclerManagePayment);
            // This uses the line_transparent drawable rather than the line_divider used by the
            // payee lists, and passes false as the decoration's third argument.
            recycler.AddItemDecoration(new FirstLastDividerItemDecoration(this, Resource.Drawable.line_transparent, false));
        }
    }
}
