/*
 * Shows the location-picking step as a two-column grid and keeps a loading overlay in step with
 * the view model when the view is recreated. OnSaveInstanceState writes the view model's IsLoading
 * flag into the bundle, and OnViewCreated reads it back to decide whether the SearchProgress frame
 * starts visible. With no saved state, the overlay always starts visible.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.ChooseLocationFragment")]
    public class ChooseLocationFragment : SelvaVan.Droid.Fragments.FormFragment<ChooseLocationViewModel>
    {
        #region Properties

        /// <summary>
        /// Reuses the generic search layout. OnViewCreated dereferences the Recycler and
        /// SearchProgress views straight away, so this layout must contain both.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.SearchFragment;

        #endregion
        #region Lifecycle
        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            // Set before the base call so that the fragment instance is kept when the activity is
            // recreated for a configuration change.
            this.RetainInstance = true;

            base.OnViewCreated(view, savedInstanceState);
            // The second argument gives the grid two columns, so rows are laid out two items wide.
            view.FindViewById<RecyclerView>(Resource.Id.Recycler).SetLayoutManager(new GridLayoutManager(Activity, 2));

            var progress = view.FindViewById<FrameLayout>(Resource.Id.SearchProgress);
            if (savedInstanceState != null)
            {
                // The "Loading" key must match the one written in OnSaveInstanceState. A missing
                // key reads as false, which hides the overlay.
                progress.Visibility = savedInstanceState.GetBoolean("Loading") ? ViewStates.Visible : ViewStates.Gone;
            }
            else
                progress.Visibility = ViewStates.Visible;
        }

        public override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            // Read from the view model at save time, so the restored overlay reflects loading as
            // it stood when the view went away.
            outState.PutBoolean("Loading", ViewModel.IsLoading);
            base.OnSaveInstanceState(outState);
        }

        #endregion

    }
}
