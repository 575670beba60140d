/*
 * Shows the app-update dialog as a translucent, portrait-locked activity which, unlike the plain
 * dialog activity, ignores frame taps and the Back key.
 */
using Android.App;
using Android.OS;

using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities
{
    [Activity(Name = "selvavan.droid.activities.AppUpdateDialogActivity", Theme = "@style/AppTheme.Translucent", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait)]
    public class AppUpdateDialogActivity : DialogActivity<AppUpdateDialogViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Runs after base.OnCreate and unsubscribes OnFrameClicked from the frame's Click
            // event, so tapping the frame no longer invokes that handler.
            _frame.Click -= OnFrameClicked;
        }

        /// <summary>
        /// Left empty so the Back key does nothing and cannot close this dialog.
        /// </summary>
        public override void OnBackPressed() { }
    }
}
