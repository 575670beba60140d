/*
 * Presents the transfer date step of the transfer workflow in its content frame. The calendar and
 * form behaviour all come from the date-selection form base class.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.transfers.transfer.TransferDateFragment")]
    public class TransferDateFragment : DateSelectionFormFragment<TransferDateViewModel>
    {
    }
}
