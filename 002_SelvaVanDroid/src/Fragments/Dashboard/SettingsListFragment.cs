/*
 * Settings list that, on tablets, keeps one row selected through first load, navigation back and
 * recreation. A one-way binding passes Rows through the FinishedLoadingRowViewModels converter
 * into the setter-only LoadingFinished property. The first true executes RowSelectedCommand for
 * the view model's chosen row; later ones only reselect the remembered index. OnPause and
 * OnSaveInstanceState record the selection, and OnCreate reads it and the loaded flag back.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using MvvmCross.Binding.BindingContext;
using SelvaVan.Droid.Extensions;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Core.Extensions;

namespace SelvaVan.Droid.Fragments.Dashboard
{
	/// <summary>
	/// Hosted in the content_frame of SettingsFragment.
	/// </summary>
	[MvxFragmentPresentation(FragmentHostViewType = typeof(SettingsFragment), FragmentContentId = Resource.Id.content_frame)]
    [Register("SettingsListFragment")]
    public class SettingsListFragment : DashboardFragment<SettingsListViewModel>
	{
        private bool _isTablet;
        /// <summary>
        /// Stays false until the initial selection has run once; after that, later loads only
        /// restore the highlight.
        /// </summary>
        private bool _loadingFinished;
        /// <summary>
        /// Taken on pause and restored from saved state, so the tablet selection survives a
        /// rotation or returning to the list.
        /// </summary>
        private int _lastSelectedIndex;

        protected override int LayoutResource => Resource.Layout.fragment_settings_list;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Read in OnCreate, before OnViewCreated decides whether to bind.
            _isTablet = Resources.GetBoolean(Resource.Boolean.isTablet);

            if (savedInstanceState != null)
			{
                // Missing keys read as false and 0, the Bundle defaults.
                _loadingFinished = savedInstanceState.GetBoolean("loadingFinished");
                _lastSelectedIndex = savedInstanceState.GetInt("lastSelectedIndex");
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

			if (_isTablet)
			{
				// Only tablets bind, so on phones LoadingFinished is never set and no row is
				// auto-selected.
				var bindings = this.CreateBindingSet<SettingsListFragment, SettingsListViewModel>();
				bindings.Bind(this)
                    .For("LoadingFinished")
                    .To(vm => vm.Rows)
                    .OneWay()
					.WithConversion("FinishedLoadingRowViewModels");
				bindings.Apply();
            }
        }

        /// <summary>
        /// Setter-only binding target. It runs again whenever Rows changes and the converter
        /// produces a value.
        /// </summary>
        public bool LoadingFinished
        {
            set
            {
                if (value && _isTablet)
                {
                    // A null Rows makes the lifted comparison false, so nothing happens until rows
                    // arrive.
                    if (ViewModel.Rows?.Count > 0)
                    {
                        // the below code is to reselect the last selected row (incase we are navigating back)
                        if (_loadingFinished)
                        {
                            // Setting Selected does not execute RowSelectedCommand again. Example:
                            // with three rows and row 2 selected, a rotation restores index 2 and
                            // true, so all rows are cleared and row 2 is marked.
                            ViewModel.Rows.DeselectAll();
                            ViewModel.Rows[_lastSelectedIndex].Selected = true;
                        }
                        // execute RowSelectedCommand to select the initially selected row
                        else
                        {
                            // The command runs once for the view model's chosen row, and the flag
                            // keeps it from running on later loads.
                            var index = ViewModel.SelectedRowIndex();
                            ViewModel.RowSelectedCommand.Execute(ViewModel.Rows[index]);
                            _loadingFinished = true;
                        }
                    }
				}
			}
		}

        public override void OnPause()
        {
            base.OnPause();

            // Only tablets record the index here, and both ViewModel and Rows are checked for null
            // before reading it.
            if (_isTablet && ViewModel?.Rows != null)
                _lastSelectedIndex = ViewModel.Rows.GetSelectedItemIndex();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean("loadingFinished", _loadingFinished);
            // Saves the current selection directly rather than _lastSelectedIndex, and does so on
            // phones too.
            outState.PutInt("lastSelectedIndex", ViewModel.Rows.GetSelectedItemIndex());
        }
    }
}
