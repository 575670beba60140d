/*
 * Shows the transaction filter page. It puts a left-arrow navigation icon on the toolbar, hides
 * the title and sets the gradient window background. After any change to their text, both amount
 * fields move the caret to the end, so the cursor always follows the last character even when the
 * text is replaced as a whole.
 */
using Android.App;
using SelvaVan.Core.ViewModels.Dashboard;
using Android.OS;
using Android.Widget;
using SelvaVan.Droid.Extensions;
using Android.Content.PM;
using Android.Views;
using Android.Text;
using static Android.Resource;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    /// <summary>
    /// AdjustResize shrinks the window when the soft keyboard opens, so the amount fields stay
    /// reachable.
    /// </summary>
    [Activity(Theme = "@style/TransparentStatusBar", ScreenOrientation = ScreenOrientation.Behind, WindowSoftInputMode = SoftInput.AdjustResize, Name = "selvavan.droid.activities.dashboard.accounts.FilterTransactionsActivity")]
    public class FilterTransactionsActivity : AldevoActivity<FilterTransactionsViewModel>
	{

		protected override int LayoutResource => Resource.Layout.FilterTransactionsPage;

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			// The icon is set before SetSupportActionBar, so the action bar takes this toolbar
			// with the arrow already in place.
			toolbar.SetNavigationIcon(Resource.Drawable.arrow_left);

			SetSupportActionBar(toolbar);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowTitleEnabled(false);
			this.SetWindowBackgroundDrawable(Resource.Drawable.common_bg_gradient);

			EditText _fromAmountEditText = FindViewById<EditText>(Resource.Id.fromAmountEditText);
			EditText _toAmountEditText = FindViewById<EditText>(Resource.Id.toAmountEditText);

			_fromAmountEditText.TextChanged += (sender, e) => 
			{
				// SetSelection(Length) puts the caret after the last character; for "12.50" that
				// is index 5.
				_fromAmountEditText.SetSelection(_fromAmountEditText.Text.Length);
			};

			_toAmountEditText.TextChanged += (sender, e) =>
			{
				_toAmountEditText.SetSelection(_toAmountEditText.Text.Length);
			};
		}

	}
}
