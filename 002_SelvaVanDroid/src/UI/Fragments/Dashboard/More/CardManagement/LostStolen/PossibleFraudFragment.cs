/*
 * Shows the possible-fraud step in either workflow container. The class only picks its layout and
 * inherits all other behaviour from FormFragment with PossibleFraudViewModel.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.PossibleFraudFragment")]
    public class PossibleFraudFragment : SelvaVan.Droid.Fragments.FormFragment<PossibleFraudViewModel>
    {
        #region Properties

        /// <summary>
        /// Uses the shared SettingsFragment layout, so its content depends entirely on the view
        /// model bound to it.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.SettingsFragment;

        #endregion
    }
}
