using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Droid.Activities
{
    /// <summary>
    /// Single-button dialog that reuses the PinErrorDialog layout.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.Translucent", Name = "selvavan.droid.activities.FingerprintsUpdatedDialogActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class FingerprintsUpdatedDialogActivity : SingleButtonDialogActivity<FingerprintsUpdatedDialogViewModel>
    {
        protected override int LayoutResource => Resource.Layout.PinErrorDialog;
    }
}
