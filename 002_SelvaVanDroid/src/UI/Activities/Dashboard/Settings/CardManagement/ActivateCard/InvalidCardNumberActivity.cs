/*
 * Shows the invalid card number message as a translucent, portrait-only single-button dialog.
 */
using Android.Content.PM;
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard
{
    [Activity(Theme = "@style/AppTheme.Translucent",
              ScreenOrientation = ScreenOrientation.Portrait,
              Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.activatecard.InvalidCardNumberActivity")]
    public class InvalidCardNumberActivity
        : SingleButtonDialogActivity<InvalidCardNumberViewModel>
    {
        /// <summary>
        /// Reuses the incorrect-answer layout, so the two screens differ only in their view model
        /// type.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.more_settings_card_management_incorrect_answer_layout;
    }
}
