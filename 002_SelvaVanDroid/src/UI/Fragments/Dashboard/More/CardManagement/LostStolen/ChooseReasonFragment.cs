/*
 * Shows the step where the user picks a reason for replacing the card, inside whichever workflow
 * container hosts it. Apart from choosing its layout, it adds nothing to FormFragment.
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
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.ChooseReasonFragment")]
    public class ChooseReasonFragment : SelvaVan.Droid.Fragments.FormFragment<ChooseReasonViewModel>
    {
        #region Properties

        /// <summary>
        /// Shares the SettingsFragment layout with the PIN-compromised, possible-fraud and
        /// lost-or-stolen screens.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.SettingsFragment;

        #endregion
    }
}
