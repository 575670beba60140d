/*
 * Transfer landing list in a retained fragment. It uses the simple recycler view layout with
 * dividers and a bottom-anchored linear layout manager.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    [Register("TransferLandingFragment")]
    public class TransferLandingFragment : DashboardFragment<TransferLandingViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_simple_recyclerview;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The instance outlives activity recreation, but OnViewCreated runs for each new view,
            // so every new recycler view gets its decoration and layout manager once.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.simpleRecyclerView);
            // StackFromEnd fills from the bottom, so a list shorter than the screen rests on its
            // lower edge.
            var layoutManager = new LinearLayoutManager(Activity)
            {
                StackFromEnd = true
            };

            recyclerView.AddItemDecoration(
                new FirstLastDividerItemDecoration(
                    Activity,
                    Resource.Drawable.line_divider,
                    true,
                    true));

            recyclerView.SetLayoutManager(layoutManager);
        }
    }
}
