/*
 * Shows the delivery step of both card workflows as a list in the shared constraint layout. Its
 * only addition to FormFragment is spacing between rows, applied after the base setup.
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
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.LostStolenDeliveryFragment")]
    public class LostStolenDeliveryFragment : SelvaVan.Droid.Fragments.FormFragment<LostStolenDeliveryViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.ListConstraintLayoutFragment;

        #endregion

        #region Lifecycle

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Decorates the view's own Recycler. Rebuilding the view therefore starts from an
            // undecorated list, and the decoration is not added twice.
            view.FindViewById<AldevoRecyclerView>(Resource.Id.Recycler)
                .AddItemDecoration(new LinearSpacingItemDecoration());

        }

        #endregion
    }
}
