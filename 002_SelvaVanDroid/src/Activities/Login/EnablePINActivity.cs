/*
 * Shows the screen offering to turn on PIN login. The window extends under the system UI, and the
 * toolbar becomes the action bar with neither a title nor an up arrow. The shared background
 * drawable is then set on the window.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Services;

namespace SelvaVan.Droid.Activities.Login
{
	[Activity(Theme = "@style/AppTheme.Blue"
		, ScreenOrientation = ScreenOrientation.Behind)]
	public sealed class EnablePINActivity : AldevoActivity<EnablePINViewModel>
	{
		protected override int LayoutResource => Resource.Layout.screen_enable_pin;

		protected override bool HelpEnabled => false;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Needed for animation to slide all the way down
			this.WindowIgnoreSystemUI();

			var toolBar = FindViewById<Toolbar>(Resource.Id.toolbar);

			SetSupportActionBar(toolBar);

			// Hide title on toolbar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			// The up arrow is turned off, so the toolbar gives no way to navigate up from this
			// screen.
			SupportActionBar.SetDisplayHomeAsUpEnabled(false);

			this.SetWindowBackgroundDrawable (Resource.Mipmap.AldevoBackground);
		}
	}
}
