/*
 * Asks for the current PIN before a PIN change, reusing PINActivity with its own layout and a
 * toolbar that shows an up arrow but no title. The activity closes itself when a PinUpdatedMessage
 * from ConfirmNewPinViewModel is published. Finishing the new-PIN step therefore also removes this
 * screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using Android.Support.V7.Widget;
using SelvaVan.Droid.Extensions;
using SelvaVan.Core.ViewModels.Settings;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Messages;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
	[Activity(Name = "selvavan.droid.activities.dashboard.settings.ConfirmOldPINActivity", ScreenOrientation = ScreenOrientation.Behind, Theme = "@style/AppTheme.Blue", WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateAlwaysVisible)]
	public sealed class ConfirmOldPINActivity : PINActivity<ConfirmOldPINViewModel>
	{
		private MvxSubscriptionToken _token;

		protected override int LayoutResource { get { return Resource.Layout.act_dash_settings_confirm_old_pin_4; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.WindowIgnoreSystemUI();

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			// Subscribe delivers on the publisher's thread, whereas the deposit container uses
			// SubscribeOnMainThread.
			_token = Mvx.Resolve<IMvxMessenger>().Subscribe<ConfirmNewPinViewModel.PinUpdatedMessage>(msg=>Finish());
		}
	}
}
