/*
 * Shows a translucent, portrait-only dialog in the card replacement flow saying that a card is not
 * available.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Activities;


namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard
{
    /// <summary>
    /// Its registered Java name sits in the cardmanagement package rather than in replacecard.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.Translucent",
              ScreenOrientation = ScreenOrientation.Portrait,
              Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.CardNotAvailableDialogActivity")]
    public class CardNotAvailableDialogActivity
        : DialogActivity<CardNotAvailableDialogViewModel>
    {
        #region Protected Properties

        /// <summary>
        /// Replaces the DialogActivity layout with the card-not-available layout.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.more_settings_card_management_card_not_available_layout;

        #endregion Protected Properties
    }
}
