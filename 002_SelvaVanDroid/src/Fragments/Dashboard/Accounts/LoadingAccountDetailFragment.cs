/*
 * Detail screen for an account that is still loading, built on
 * AccountDetailFragment<LoadingAccountInfo>. It replaces the heading binding set up by the base
 * fragment and changes what happens when a tab is selected. It is placed in the same handset and
 * tablet containers as the other account detail fragments.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;

using SelvaVan.Core;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Views;
using SelvaVan.Droid.UI.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    [AldevoCompoundFragmentPresentation(
        HandsetActivityHostViewModelType = typeof(Activities.Dashboard.Accounts.AccountDetailContainerViewModel),
        HandsetFragmentContentId = Resource.Id.container,
        TabletActivityHostViewModelType = typeof(DashboardViewModel),
        TabletFragmentHostViewType = typeof(Activities.Dashboard.Accounts.AccountDetailContainerViewModel),
        TabletFragmentContentId = Resource.Id.detailContainer
    )]
    [Register( "LoadingAccountDetailFragment" )]
    public class LoadingAccountDetailFragment : AccountDetailFragment<LoadingAccountInfo>
    {
        public override void OnViewCreated( View view, Bundle savedInstanceState )
        {
            base.OnViewCreated(view, savedInstanceState);

            // Runs after base.OnViewCreated, so the bindings the base made on _heading are removed
            // and the rebinding below is the only one left.
            this.ClearBindings(_heading);

            var set = this.CreateBindingSet<LoadingAccountDetailFragment,AccountDetailViewModel<LoadingAccountInfo>>();
            set.Bind(_heading).For(v => v.Text).To(vm => vm.TransactionHeaderViewModel.Heading);

            set.Apply();
        }

        protected override void TabSelected( int position )
        {
            // The fragment itself is passed as the pre-draw listener. This replaces the base
            // TabSelected behaviour rather than adding to it.
            this.View.ViewTreeObserver.AddOnPreDrawListener( this );
        }
    }
}
