/*
 * Translucent single-button dialog that supplies only its own layout; the base dialog activity
 * does everything else.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.accounts.MicrAccountNumberDialogActivity",
        Theme = "@style/AppTheme.Translucent",
        ScreenOrientation = ScreenOrientation.Behind
    )]
    public class MicrAccountNumberDialogActivity : SingleButtonDialogActivity< MicrAccountNumberDialogViewModel > 
    {
        /// <summary>
        /// The dialog's content is inflated from this layout resource.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.dialog_micr_account_number;
    }
}
