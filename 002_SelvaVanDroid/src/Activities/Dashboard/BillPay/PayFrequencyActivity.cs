/*
 * Shows the pay-frequency choices as a two-column grid on the PayFrequencyScreen form, after the
 * standard background, toolbar title and up-arrow setup.
 */
using Android.App;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views.Recycler;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    [Activity(Theme="@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class PayFrequencyActivity : FormActivity<PayFrequencyViewModel>
    {
        protected override int LayoutResource => Resource.Layout.PayFrequencyScreen;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

			this.SetWindowBackgroundDrawable(Resource.Drawable.launch_screen);
            this.BindToolbarTitle<PayFrequencyViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);


			RecyclerView recycler = FindViewById<RecyclerView>(Resource.Id.recyclerPayFrequency);
			recycler.AddItemDecoration(new GridSpacingItemDecoration());
            // A span count of 2 puts two options in each row. Five options, for example, fill
            // three rows, with one option alone in the last row.
            recycler.SetLayoutManager(new GridLayoutManager(this, 2));
        }
    }
}
