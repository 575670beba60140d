/*
 * Shows the deposit session disclaimer as one step in the deposit workflow's content frame and
 * supplies only which layout to inflate.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Deposit
{
    [MvxFragmentPresentation(typeof(DepositWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.deposit.DepositSessionDisclaimerFragment")]
    public class DepositSessionDisclaimerFragment : AldevoFragment<DepositSessionDisclaimerViewModel>
    {
		/// <summary>
		/// The external transfer account disclaimer step inflates this same layout, so changing the
		/// layout changes both screens.
		/// </summary>
		protected override int LayoutResource => Resource.Layout.activity_deposit_disclaimer;
    }
}
