/*
 * Base for dashboard tab fragments. It registers each fragment with the resolved dashboard
 * fragment provider for as long as the fragment's view exists.
 */
using Android.OS;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Services;
using MvvmCross.Platform;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    public abstract class DashboardFragment<TViewModel> : AldevoFragment<TViewModel>
        where TViewModel: BaseViewModel
    {
        private IDashboardFragmentProvider _dashboardFragmentProvider;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Resolved once per instance in OnCreate, before any view exists, so OnViewCreated and
            // OnDestroyView can both use it.
            _dashboardFragmentProvider = Mvx.Resolve<IDashboardFragmentProvider>();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _dashboardFragmentProvider.Register(this);
        }

        public override void OnDestroyView()
        {
            // Unregistering before base.OnDestroyView pairs with the registration in
            // OnViewCreated, so a retained instance is registered once for each view it creates.
            _dashboardFragmentProvider.Unregister(this);

            base.OnDestroyView();
        }
    }
}
