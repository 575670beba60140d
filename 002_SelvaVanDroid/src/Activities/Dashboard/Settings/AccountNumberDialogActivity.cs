/*
 * Shows the account number dialog as a translucent single-button dialog. Its only addition to the
 * base class is the layout resource it inflates; its behavior comes from the base class and
 * AccountNumberDialogViewModel.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;
using Android.OS;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
	[Activity(Theme = "@style/AppTheme.Translucent", ScreenOrientation = ScreenOrientation.Behind, Name = "selvavan.droid.activities.dashboard.settings.AccountNumberDialogActivity")]
	public class AccountNumberDialogActivity : SingleButtonDialogActivity<AccountNumberDialogViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.act_dash_settings_dialog_account_number; } }
	}
}
