/*
 * Provides two system-maintenance screens. One is a translucent dialog whose behavior comes
 * entirely from DialogActivity. The other is a blue full-screen activity that uses the
 * BoxOnlySystemMaintenance layout and, after base creation, extends its window under the system
 * UI.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Translucent", Name = "selvavan.droid.activities.SystemMaintenanceDialogActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class SystemMaintenanceDialogActivity : DialogActivity<SystemMaintenanceDialogViewModel>
    {
    }
    
    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.SystemMaintenanceActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class SystemMaintenanceActivity : AldevoActivity<SystemMaintenanceViewModel>
    {
        protected override int LayoutResource => Resource.Layout.BoxOnlySystemMaintenance;
        
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.WindowIgnoreSystemUI();
        }
    }
}
