/*
 * Declares the deposit amount step as a currency entry screen. All layout and entry behaviour come
 * from the generic currency base, and the attributes place the screen in the deposit workflow's
 * content frame.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Deposit
{
    [MvxFragmentPresentation(typeof(DepositWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.deposit.DepositAmountFragment")]
    public class DepositAmountFragment : CurrencyFieldEntryFragment<DepositAmountViewModel>
    {
    }
}
