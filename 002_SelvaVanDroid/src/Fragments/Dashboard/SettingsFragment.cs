/*
 * Container for the settings screen. On first creation it asks its view model to show the settings
 * list, which SettingsListFragment presents in this fragment's content_frame.
 */
using Android.Runtime;
using Android.OS;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    [Register("SettingsFragment")]
    public class SettingsFragment : DashboardFragment<SettingsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_settings;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Skipped on restore, where the child fragment manager restores the list itself.
            if (savedInstanceState == null)
                ViewModel.ShowSettingsListCommand.Execute();
        }
    }
}
