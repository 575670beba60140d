/*
 * Presents the bank account number step of the add-account transfer workflow as a numeric entry
 * screen in its content frame. The layout and the input handling all come from the number-field
 * base class.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.AddAccount
{
	[MvxFragmentPresentation(typeof(TransferAccountWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
	[Register("selvavan.droid.fragments.dashboard.transfers.addaccount.BankAccountNumberFragment")]
	public class BankAccountNumberFragment : NumberFieldEntryFragment<BankAccountNumberViewModel>
    {
    }
}
