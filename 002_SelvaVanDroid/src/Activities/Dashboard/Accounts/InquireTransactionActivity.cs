/*
 * Transaction inquiry text-entry screen that reuses the shared string-field screen and adds a
 * bound title, an up button and the blue background.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
         Name = "selvavan.droid.activities.dashboard.accounts.InquireTransactionActivity",
         Theme = "@style/TransparentStatusBar",
		 ScreenOrientation = ScreenOrientation.Behind,
		 WindowSoftInputMode = SoftInput.AdjustResize
	)]
    public class InquireTransactionActivity : StringFieldEntryActivity<InquireTransactionViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.BindToolbarTitle<InquireTransactionViewModel>();
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			// Copying CharacterLimit into MaxLength makes the field stop accepting input at the
			// limit instead of only reporting it.
			ValueText.MaxLength = ViewModel.CharacterLimit;
			
			this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
		}
    }
}
