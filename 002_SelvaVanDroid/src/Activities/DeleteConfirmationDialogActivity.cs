/*
 * Registers a translucent dialog screen for the delete-confirmation view model. The class adds no
 * members, so all of its behavior comes from DialogActivity.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Translucent", Name = "selvavan.droid.activities.DeleteConfirmationDialogActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class DeleteConfirmationDialogActivity : DialogActivity<DeleteConfirmationDialogViewModel>
    {
    }
}
