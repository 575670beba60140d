/*
 * Shows the member account destination step of the transfer workflow as a form. After the base
 * view setup, the form's table recycler is switched to a two-column grid layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.transfers.transfer.TransferToMemberFragment")]
    public class TransferToMemberFragment : FormFragment<TransferToMemberViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.fragment_transfer_from_to_member_account; } }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var layoutManager = new GridLayoutManager(Activity, 2);
			// View is the same view that was just passed in. With span count 2, items appear two
			// per row, and unlike the account-type grid, no spacing decoration is added.
			View.FindViewById<RecyclerView>(Resource.Id.tableRecyclerView).SetLayoutManager(layoutManager);
        }

    }
}
