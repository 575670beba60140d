/*
 * Dialog screen for FeatureNotAvailableDialogViewModel. It runs on a translucent theme in portrait
 * and gives the shared DialogActivity base its own dialog_feature_not_available layout.
 */
using Android.App;

using SelvaVan.Core.ViewModels.Dialogs;


namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.accounts.FeatureNotAvailableDialogActivity",
        Theme = "@style/AppTheme.Translucent",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait
    )]
    public class FeatureNotAvailableDialogActivity : DialogActivity<FeatureNotAvailableDialogViewModel>
    {
        protected override int LayoutResource => Resource.Layout.dialog_feature_not_available;
    }
}
