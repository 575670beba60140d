/*
 * Shows the destination choice of the transfer workflow as a form in the workflow's content frame,
 * using its own transfer-to layout.
 */
using Android.OS;
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using MvvmCross.Droid.Views.Attributes;


namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("TransferToFragment")]
    public class TransferToFragment : FormFragment<TransferToViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.fragment_transfer_to; } }
    }
}
