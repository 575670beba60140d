/*
 * Shows the screen for turning on balance preview, with a toolbar that has neither a title nor an
 * up arrow. At the end of OnCreate it publishes a StartedMessage through the messenger, so
 * subscribers such as the PIN creation screen can react. The back key is ignored on this screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Services;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace SelvaVan.Droid.Activities.Login
{
	[Activity(Theme = "@style/AppTheme.Blue"
		, ScreenOrientation = ScreenOrientation.Behind)]
    public sealed class EnableBalancePreviewActivity : AldevoActivity<EnableBalancePreviewViewModel>
	{
        /// <summary>
        /// Carries no data beyond its sender; a new one is published each time this activity runs
        /// OnCreate.
        /// </summary>
        public class StartedMessage : MvxMessage
        {
            public StartedMessage (object sender)
                :base (sender)
            {
            }
        }

		protected override int LayoutResource => Resource.Layout.screen_enable_balancepreview;

		protected override bool HelpEnabled => false;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Needed for animation to slide all the way down
			this.WindowIgnoreSystemUI ();

			var toolBar = FindViewById<Toolbar> (Resource.Id.toolbar);

			SetSupportActionBar (toolBar);

			// Hide title on toolbar
			SupportActionBar.SetDisplayShowTitleEnabled (false);

			SupportActionBar.SetDisplayHomeAsUpEnabled(false);

			this.SetWindowBackgroundDrawable (Resource.Mipmap.AldevoBackground);

            Mvx.Resolve<IMvxMessenger>().Publish<StartedMessage> (new StartedMessage (this));
		}

		/// <summary>
		/// The empty override swallows the back key, so pressing back does not finish this
		/// activity.
		/// </summary>
		public override void OnBackPressed()
		{
		}
	}
}
