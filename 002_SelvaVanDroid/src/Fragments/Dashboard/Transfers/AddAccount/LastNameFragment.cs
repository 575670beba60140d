/*
 * Presents the last name step of the add-account transfer workflow as a text entry screen in its
 * content frame. All behaviour comes from the string-field base class.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.AddAccount
{
	[MvxFragmentPresentation(typeof(TransferAccountWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
	[Register("selvavan.droid.fragments.dashboard.transfers.addaccount.LastNameFragment")]
	public class LastNameFragment : StringFieldEntryFragment<LastNameViewModel>
    {
    }
}
