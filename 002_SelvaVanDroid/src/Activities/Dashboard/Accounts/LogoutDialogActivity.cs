/*
 * Dialog screen for LogoutDialogViewModel, shown translucent in portrait. Everything else is left
 * to the DialogActivity base, including which layout it uses.
 */
using Android.App;

using SelvaVan.Core.ViewModels.Dialogs;


namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.accounts.LogoutDialogActivity",
        Theme = "@style/AppTheme.Translucent",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait
    )]
    public class LogoutDialogActivity : DialogActivity<LogoutDialogViewModel>
    {
    }
}
