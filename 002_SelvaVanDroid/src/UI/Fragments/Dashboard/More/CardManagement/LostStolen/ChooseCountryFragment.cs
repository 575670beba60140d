/*
 * Shows the country-picking step of the card replacement and lost or stolen flows. All search list
 * behaviour comes from ListSearchFragment, and ChooseCountryViewModel supplies the data.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
    /// <summary>
    /// Either workflow container can host this screen. In both cases it goes into the same frame
    /// layout.
    /// </summary>
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.ChooseCountryFragment")]
    public class ChooseCountryFragment : ListSearchFragment<ChooseCountryViewModel>
    {
    }
}
