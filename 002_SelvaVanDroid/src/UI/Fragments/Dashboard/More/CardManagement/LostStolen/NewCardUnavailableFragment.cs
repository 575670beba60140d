/*
 * Shows the screen reached when a new card cannot be issued, within either card workflow. The
 * fragment only supplies its layout and relies on FormFragment and NewCardUnavailableViewModel for
 * everything else.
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
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.NewCardUnavailableFragment")]
    public class NewCardUnavailableFragment : SelvaVan.Droid.Fragments.FormFragment<NewCardUnavailableViewModel>
    {
        #region Properties

        /// <summary>
        /// This is the only screen here that uses the NewCardUnavailableFragment layout.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.NewCardUnavailableFragment;

        #endregion
    }
}
