/*
 * Registers a translucent dialog for the network-unavailable view model. It is marked exported, so
 * components outside the app may launch it.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Translucent", Name = "selvavan.droid.activities.NetworkUnavailableDialogActivity", ScreenOrientation = ScreenOrientation.Behind, Exported = true)]
    public class NetworkUnavailableDialogActivity : DialogActivity<NetworkUnavailableDialogViewModel>
    {
    }
}
