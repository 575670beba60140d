/*
 * Hosts the accounts dashboard screen. On first creation it asks its view model to show the
 * account list. Close removes the child fragment that belongs to a closing list or detail view
 * model from the container that holds it.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    [Register("AccountsFragment")]
    public class AccountsFragment : DashboardFragment<AccountsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_account;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // A null bundle means first creation. On restore the child fragment manager brings
            // back its own fragments, so showing the list again is skipped.
            if (savedInstanceState == null)
                ViewModel.ShowAccountListCommand.Execute();
        }

        public bool Close(IMvxViewModel viewModel)
        {
            if (viewModel is AccountListViewModel)
            {
                var listFragment = ChildFragmentManager.FindFragmentById(Resource.Id.content_frame);
                ChildFragmentManager.BeginTransaction().Remove(listFragment).Commit();
            }

            // The pattern match only hits AccountDetailViewModel<BaseAccountInfo> or subclasses of
            // that closed type. A detail view model built over another type argument falls
            // through, and nothing is removed for it.
            if (viewModel is AccountDetailViewModel<BaseAccountInfo>)
            {
                var detailFragment = ChildFragmentManager.FindFragmentById(Resource.Id.routed_content);
                ChildFragmentManager.BeginTransaction().Remove(detailFragment).Commit();
            }

            // Returns true whether or not either type matched.
            return true;
        }
    }
}
