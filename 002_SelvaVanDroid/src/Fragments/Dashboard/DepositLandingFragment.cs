/*
 * Shows the deposit landing list in a retained fragment. It uses a NoScrollLinearLayoutManager
 * that stacks from the bottom, and turns nested scrolling off so the list takes no part in a
 * scrolling parent's nested scroll.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Views.Recycler;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Runtime;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    [Register("DepositLandingFragment")]
    public class DepositLandingFragment : DashboardFragment<DepositLandingViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_deposit;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Kept across activity recreation, so this runs once while the recycler setup below
            // repeats for every new view.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // The view parameter is the freshly inflated layout, so the recycler view is looked up
            // in it directly.
            MvxRecyclerView recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.simpleRecyclerView);
            NoScrollLinearLayoutManager layoutManager = new NoScrollLinearLayoutManager(Activity);

            // Set on the manager before SetLayoutManager, so the very first layout already stacks
            // items from the bottom.
            layoutManager.StackFromEnd = true;
            recyclerView.NestedScrollingEnabled = false;
            recyclerView.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.line_divider, true, true));
            recyclerView.SetLayoutManager(layoutManager);
        }
    }
}
