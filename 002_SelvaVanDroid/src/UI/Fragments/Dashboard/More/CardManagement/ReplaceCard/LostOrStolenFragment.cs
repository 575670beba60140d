/*
 * Shows the lost-or-stolen step of the card replacement workflow. It only selects a layout, and
 * FormFragment with LostOrStolenViewModel supplies its behaviour.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.replacecard.LostOrStolenFragment")]
    public class LostOrStolenFragment : SelvaVan.Droid.Fragments.FormFragment<LostOrStolenViewModel>
    {
        #region Properties

        /// <summary>
        /// Uses the shared SettingsFragment layout, like the reason, PIN-compromised and
        /// possible-fraud steps.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.SettingsFragment;

        #endregion
    }
}
