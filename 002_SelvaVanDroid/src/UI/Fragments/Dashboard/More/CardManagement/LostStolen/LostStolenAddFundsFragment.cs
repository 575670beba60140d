/*
 * Shows the add-funds step of both card workflows using the fragment_add_funds layout. The only
 * work beyond FormFragment is adding row spacing to the Recycler once the base view setup has
 * finished.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.LostStolenAddFundsFragment")]
    public class LostStolenAddFundsFragment : SelvaVan.Droid.Fragments.FormFragment<LostStolenAddFundsViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.fragment_add_funds;

        #endregion

        #region Lifecycle

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Each new view brings a fresh RecyclerView, so the spacing decoration is added once
            // per view and does not stack up.
            view.FindViewById<AldevoRecyclerView>(Resource.Id.Recycler)
                .AddItemDecoration(new LinearSpacingItemDecoration());

        }

        #endregion
    }
}
