/*
 * Shows the external transfer account disclaimer as one step in the add-account workflow's content
 * frame.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.AddAccount
{
	[MvxFragmentPresentation(typeof(TransferAccountWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
	[Register("selvavan.droid.fragments.dashboard.transfers.addaccount.ExternalTransferAccountDisclaimerFragment")]
    public class ExternalTransferAccountDisclaimerFragment : AldevoFragment<ExternalTransferAccountDisclaimerViewModel>
    {
		/// <summary>
		/// This reuses the deposit disclaimer layout that the deposit session disclaimer also
		/// inflates, so changing that layout changes both screens.
		/// </summary>
		protected override int LayoutResource => Resource.Layout.activity_deposit_disclaimer;
    }
}
