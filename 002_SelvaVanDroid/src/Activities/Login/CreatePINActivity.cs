/*
 * Shows the PIN creation screen. It finishes itself once the enable balance preview screen
 * announces it has started, through a messenger subscription taken in OnCreate and dropped in
 * OnDestroy. The back key goes to the view model's close command instead of the default activity
 * behaviour.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Services;
using MvvmCross.Platform;
using System;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Droid.Activities.Login
{
	[Activity(Theme = "@style/AppTheme.Blue"
		, ScreenOrientation = ScreenOrientation.Behind
		, WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateAlwaysVisible)]
	public sealed class CreatePINActivity : PINActivity<CreatePINViewModel>
	{
		/// <summary>
		/// Subscription token for StartedMessage, kept so that OnDestroy can unsubscribe with it.
		/// </summary>
		MvxSubscriptionToken _token;

		protected override int LayoutResource => Resource.Layout.screen_createpin;

		protected override bool HelpEnabled => false;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Needed for animation to slide all the way down
			this.WindowIgnoreSystemUI();

			var toolBar = FindViewById<Toolbar>(Resource.Id.toolbar);

			SetSupportActionBar(toolBar);

			// Show arrow left
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// Hide title on toolbar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			this.SetWindowBackgroundDrawable (Resource.Mipmap.AldevoBackground);

			// When the balance preview activation screen publishes its started message, this
			// screen finishes so that it does not remain underneath it.
			_token = Mvx.Resolve<IMvxMessenger>()
				.Subscribe<EnableBalancePreviewActivity.StartedMessage>(
					ignored => Finish()
				);
		}

		/// <summary>
		/// Back does not finish the activity directly; leaving is left to the view model's close
		/// command.
		/// </summary>
		public override void OnBackPressed()
		{
			ViewModel.CloseViewModelCommand.Execute();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			Mvx.Resolve<IMvxMessenger>().Unsubscribe<EnableBalancePreviewActivity.StartedMessage>(_token);
		}
	}
}
