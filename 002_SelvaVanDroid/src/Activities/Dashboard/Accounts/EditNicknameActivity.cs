/*
 * Nickname entry screen that sets up the shared string-field screen with a bound title, an up
 * button and the blue background. It also rejects any edit that contains one of the view model's
 * disallowed characters. The handler is attached in OnCreate and detached in OnDestroy, so it
 * lives only as long as the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using System;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
         Name = "selvavan.droid.activities.dashboard.accounts.EditNicknameActivity",
         Theme = "@style/TransparentStatusBar",
		 ScreenOrientation = ScreenOrientation.Behind,
		 WindowSoftInputMode = SoftInput.AdjustResize
	)]
	public class EditNicknameActivity : StringFieldEntryActivity< EditNicknameViewModel >
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.BindToolbarTitle<EditNicknameViewModel>();
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            ValueText.TextChanged += OnTextChanged;
			
			this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
		}

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaching here keeps ValueText from holding a reference to this activity once it is
            // destroyed.
            ValueText.TextChanged -= OnTextChanged;
        }

        void OnTextChanged(object sender, Android.Text.TextChangedEventArgs args)
        {
            // IndexOfAny returns -1 only when none of the disallowed characters appear. Any hit
            // replaces the text with the view model's Value, and that assignment raises
            // TextChanged again, which runs this check on the replacement text.
            if (ValueText.Text.IndexOfAny(ViewModel.DisallowedCharacters) != -1)
            {
                ValueText.Text = ViewModel.Value;
            }
        }
	}
}
