/*
 * Shows the delivery option step of card replacement as a spaced list. It reuses the
 * constraint-layout list that the lost or stolen delivery step also uses.
 */
using Android.Content;
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    /// <summary>
    /// Registered only for the replace-card container, unlike the lost or stolen steps, which can
    /// also be hosted by the lost or stolen container.
    /// </summary>
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.replacecard.ChooseDeliveryOptionFragment")]
    public class ChooseDeliveryOptionFragment : SelvaVan.Droid.Fragments.FormFragment<ChooseDeliveryOptionViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.ListConstraintLayoutFragment;

        #endregion

        #region Lifecycle

        public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Added after the base setup. Each newly created view gets exactly one spacing
            // decoration.
            view.FindViewById<AldevoRecyclerView>(Resource.Id.Recycler)
                .AddItemDecoration(new LinearSpacingItemDecoration());
        }

        #endregion
    }
}
