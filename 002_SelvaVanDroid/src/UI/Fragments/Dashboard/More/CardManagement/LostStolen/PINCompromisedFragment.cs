/*
 * Shows the PIN-compromised step, placed in the same frame by both workflow containers. Like the
 * other settings-style steps, it only selects a layout and leaves all behaviour to FormFragment.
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
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.PINCompromisedFragment")]
    public class PINCompromisedFragment : SelvaVan.Droid.Fragments.FormFragment<PINCompromisedViewModel>
    {
        #region Properties

        /// <summary>
        /// Uses the same SettingsFragment layout as the reason, possible-fraud and lost-or-stolen
        /// steps.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.SettingsFragment;

        #endregion
    }
}
