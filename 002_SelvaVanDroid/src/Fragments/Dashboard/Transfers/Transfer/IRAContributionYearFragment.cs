/*
 * Presents the IRA contribution year choice as a form step in the transfer workflow's content
 * frame. It inflates the same layout as the add-account workflow's account-type step.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.transfers.transfer.IRAContributionYearFragment")]
    public class IRAContributionYearFragment : FormFragment<IRAContributionYearViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_ira_year;
    }
}
