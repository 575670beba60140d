/*
 * Shows the rate-app dialog over a translucent theme and makes its close X button visible. Tapping
 * the X finishes the activity. The click handler added in OnCreate is removed in OnDestroy.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Droid.Extensions;
using System;

namespace SelvaVan.Droid.Activities.MessageCenter
{
    [Activity(Theme = "@style/AppTheme.Translucent"
        , ScreenOrientation = ScreenOrientation.Behind)]
    public class RateAppDialogActivity : DialogActivity<RateAppDialogViewModel>
    {
        protected ImageButton closeXButton;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

			this.closeXButton = FindViewById<ImageButton>(Resource.Id.closeXButton);

			closeXButton.Visibility = ViewStates.Visible;

			closeXButton.Click += OnXClicked;
        }
		protected override void OnDestroy()
		{
			base.OnDestroy();

			closeXButton.Click -= OnXClicked;
		}

		/// <summary>
		/// Finishing closes the dialog directly, without running any view model command.
		/// </summary>
		private void OnXClicked (object sender, EventArgs e)
		{
			this.Finish();
		}
    }
}
