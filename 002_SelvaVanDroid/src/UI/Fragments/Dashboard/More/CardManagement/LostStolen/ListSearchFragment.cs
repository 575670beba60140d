/*
 * Base class for the searchable list steps, such as country and state selection. It switches
 * between a result list and a no-results message, and it locks the search field while the view
 * model loads. OnViewCreated looks up the views and subscribes to the view model's
 * PropertyChanged, and OnDestroyView removes that subscription. Setting ViewState runs
 * UpdateSearchViewState, which uses fields assigned in OnViewCreated, so that method must run
 * first.
 */
using System.ComponentModel;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views;
using SelvaVan.Droid.Views.Recycler;
using SelvaVan.Droid.Extensions;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{

    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.ListSearchFragment")]
    public class ListSearchFragment<TViewModel> : SelvaVan.Droid.Fragments.FormFragment<TViewModel> where TViewModel: ListSearchViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned in OnViewCreated and hidden there. It becomes visible only when the EMPTY state
        /// is applied.
        /// </summary>
        private TextView _noResults;
        private AldevoRecyclerView _recycler;

        #endregion

        #region Properties

        protected override int LayoutResource => Resource.Layout.ListSearchFragment;

        /// <summary>
        /// The search input, looked up through the fragment's View. It is disabled for as long as
        /// the view model reports IsLoading.
        /// </summary>
        CharacterLimitEditText ValueText { get; set; }

        private ListSearchViewModel.ListSearchViewState _ViewState;
        /// <summary>
        /// Stores the state and updates visibility straight away. There is no check against the
        /// previous value, so setting the same state again reapplies it.
        /// </summary>
        public ListSearchViewModel.ListSearchViewState ViewState
        {
            get => _ViewState;
            set
            {

                _ViewState = value;
                UpdateSearchViewState(value);
            }
        }

        #endregion


        #region Lifecycle
        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Keeps this instance across configuration changes. Each rebuilt view runs
            // OnViewCreated again and subscribes again, which is why OnDestroyView must
            // unsubscribe.
            RetainInstance = true;
            _noResults = view.FindViewById<TextView>(Resource.Id.NoResults);
            _noResults.Visibility = ViewStates.Gone;
            _recycler = view.FindViewById<AldevoRecyclerView>(Resource.Id.Recycler);
            _recycler.AddItemDecoration(new LinearSpacingItemDecoration());

            ValueText = View.FindViewById<CharacterLimitEditText>(Resource.Id.ValueText);
            ViewModel.PropertyChanged += OnPropertyChanged;
        }

        public override void OnDetach()
        {
            // Called before the base detach, while Activity is still set on the fragment.
            this.Activity.HideKeyboard();
            base.OnDetach();
        }

        protected void UpdateSearchViewState(ListSearchViewModel.ListSearchViewState state)
        {
            // RESULTS shows the list with its header. DEFAULT shows the list without a header.
            // EMPTY swaps the list for the no-results text.
            switch (state)
            {
                // Any state not listed here leaves the visibility of both views unchanged.
                case ListSearchViewModel.ListSearchViewState.RESULTS:
                    _noResults.Visibility = ViewStates.Gone;
                    _recycler.Visibility = ViewStates.Visible;
                    _recycler.Adapter.HeaderVisible = true;
                    break;
                case ListSearchViewModel.ListSearchViewState.DEFAULT:
                    _noResults.Visibility = ViewStates.Gone;
                    _recycler.Visibility = ViewStates.Visible;
                    _recycler.HeaderVisible = false;
                    break;
                // The header setting is left as it was; only the list is hidden.
                case ListSearchViewModel.ListSearchViewState.EMPTY:
                    _noResults.Visibility = ViewStates.Visible;
                    _recycler.Visibility = ViewStates.Gone;
                    break;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Removing the handler here keeps a retained fragment from reacting to events for a
            // view that no longer exists. It also stops subscriptions from piling up.
            this.ViewModel.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only changes to IsLoading matter; every other property name is ignored.
            if(args.PropertyName == "IsLoading")
            {
                if (ViewModel.IsLoading)
                {
                    ValueText.Enabled = false;
                }
                else
                {
                    // The field is re-enabled before SimulateClick(0) is called, so that call acts
                    // on an enabled field.
                    ValueText.Enabled = true;
                    ValueText.SimulateClick(0);
                }
            }
        }


        #endregion

    }
}
