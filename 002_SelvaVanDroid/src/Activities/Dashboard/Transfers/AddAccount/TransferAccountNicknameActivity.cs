/*
 * Nickname entry step for a new transfer account. It sets up its own toolbar with a close icon and
 * no title, then takes the text field's hint and character limit from the view model. SingleTop
 * launch mode reuses the existing instance when it is already at the top of the stack.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.transfers.addaccount.TransferAccountNicknameActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.Behind,
		WindowSoftInputMode = SoftInput.AdjustResize,
		LaunchMode = Android.Content.PM.LaunchMode.SingleTop
    )]
    public class TransferAccountNicknameActivity : AldevoActivity<TransferAccountNicknameViewModel>
    {
        protected override int LayoutResource => Resource.Layout.add_transfer_account_nickname;

        private Toolbar _toolbar;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			_toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // Setting the navigation icon on the raw toolbar before it becomes the support action
            // bar.
            _toolbar.SetNavigationIcon(Resource.Drawable.ic_close);

            var field = FindViewById<CharacterLimitEditText>(Resource.Id.text_view);
            field.Hint = ViewModel.TextEntryHint;
            // The limit caps typed input. The hint shows only while the field is empty.
            field.MaxLength = ViewModel.CharacterLimit;

            // SupportActionBar is null until this call, so the two lines after it must stay below
            // it.
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The title is hidden, so the toolbar shows only the close icon.
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
        }
    }
}
