/*
 * Shows the source-account choice of the transfer workflow as a form in its content frame,
 * inflating the from/to accounts layout.
 */
using Android.OS;
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.transfers.transfer.TransferFromFragment")]
    public class TransferFromFragment : FormFragment<TransferFromViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.fragment_transfer_from_to_accounts; } }
    }
}
