/*
 * Shows the bill pay landing list in the shared landing layout. The fragment instance is kept
 * across configuration changes, and its recycler view gets dividers and a bottom-anchored linear
 * layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Binding.Droid.Views;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    [Register("BillPayLandingFragment")]
    public class BillPayLandingFragment : DashboardFragment<BillPayLandingViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_landing;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // RetainInstance keeps this object and its view model alive when the activity is
            // recreated, so OnCreate runs once while OnViewCreated runs for every new view.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            var recyclerView = View.FindViewById<RecyclerView>(Resource.Id.simpleRecyclerView);
            recyclerView.AddItemDecoration(
                new FirstLastDividerItemDecoration(
                    Activity,
                    Resource.Drawable.line_divider,
                    true,
                    true));

            // StackFromEnd lays items out from the bottom of the recycler view, so a short list
            // sits against its lower edge.
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity)
            {
                StackFromEnd = true
            });
        }
    }
}
