/*
 * Declares a translucent-themed activity for the camera permission request. All of its behaviour
 * comes from DialogActivity bound to RequestCameraPermissionDialogViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
    [Activity(
        Theme = "@style/AppTheme.Translucent",
        ScreenOrientation = ScreenOrientation.Behind,
        Name = "selvavan.droid.activities.dashboard.deposit.RequestCameraPermissionDialogActivity"
    )]
    public class RequestCameraPermissionDialogActivity : DialogActivity<RequestCameraPermissionDialogViewModel>
    {
        
    }
}
