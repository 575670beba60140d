/*
 * Translucent dialog for reporting a lost or stolen card, with every behavior inherited from
 * DialogActivity.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.ReportLostOrStolenCardDialogActivity",
        Theme = "@style/AppTheme.Translucent",
        ScreenOrientation = ScreenOrientation.Behind
    )]
    public class ReportLostOrStolenCardDialogActivity : DialogActivity< ReportLostOrStolenCardDialogViewModel > { }
}
