/*
 * Registers a translucent dialog for the permission-denied view model. All of its behavior comes
 * from DialogActivity.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Translucent", Name = "selvavan.droid.activities.PermissionDeniedDialogActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class PermissionDeniedDialogActivity : DialogActivity<PermissionDeniedDialogViewModel>
    {
    }
}
