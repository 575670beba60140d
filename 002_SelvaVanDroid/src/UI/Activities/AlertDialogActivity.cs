/*
 * Registers a translucent, portrait-locked activity that shows an alert dialog purely through the
 * inherited dialog-activity behaviour.
 */
using Android.App;

using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities
{
    [Activity(Name = "selvavan.droid.activities.AlertDialogActivity", Theme = "@style/AppTheme.Translucent", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait)]
    public class AlertDialogActivity : DialogActivity<AlertDialogViewModel>
    {
    }
}
