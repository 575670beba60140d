/*
 * Shows the need-a-PIN prompt as a translucent, portrait-only dialog activity for
 * NeedAPINViewModel. It declares no layout of its own and relies on DialogActivity for one.
 */
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Droid.Activities;
using Android.Content.PM;
using Android.App;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard
{
    [Activity(Theme = "@style/AppTheme.Translucent",
              ScreenOrientation = ScreenOrientation.Portrait,
              Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.NeedAPINActivity")]
    public class NeedAPINActivity : DialogActivity<NeedAPINViewModel>
    {
    }
}
