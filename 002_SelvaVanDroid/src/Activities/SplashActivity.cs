/*
 * Launcher activity that shows the splash layout for at least one second before MvvmCross opens
 * the first screen. When the launcher starts it on top of an existing task, it closes at once and
 * never navigates.
 */
using System;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;

using MvvmCross.Droid.Views;

using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Utilities;

namespace SelvaVan.Droid.Activities
{
    /// <summary>
    /// NoHistory keeps the splash out of the back stack, so pressing back on the first screen does
    /// not return to it.
    /// </summary>
    [Activity(
		MainLauncher = true,
		Theme = "@style/AppTheme.Blue",
        NoHistory = true,
		ScreenOrientation = ScreenOrientation.Portrait,
        Name = "selvavan.droid.activities.SplashActivity")]
	public class SplashActivity: MvxSplashScreenActivity
	{
        public const string ActionMain = "android.intent.action.MAIN";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        private const int MinSplashTime = 1000; // ms

        private long _createTime;

        public SplashActivity(): base(Resource.Layout.activity_splash)
        { }

        protected override void OnCreate(Bundle bundle)
        {
            // A launcher MAIN intent in a task that already has a root means the app is already
            // running. Finishing lets the existing task show instead of a second splash.
            if (!IsTaskRoot && Intent.HasCategory(CategoryLauncher) && Intent.Action != null && Intent.Action.Equals(ActionMain))
            {
                Finish();
            }

            // Uptime in milliseconds does not move when the wall clock is changed.
            _createTime = SystemClock.UptimeMillis();

            base.OnCreate(bundle);

            this.WindowIgnoreSystemUI();

            RequestedOrientation = Resources.GetBoolean(Resource.Boolean.windowIsLarge) ? ScreenOrientation.Sensor : ScreenOrientation.Portrait;
        }

        protected override void TriggerFirstNavigate()
        {
            // A splash that closed itself in OnCreate does not open the first screen.
            if (IsFinishing)
            {
                return;
            }

            // Example: created at uptime 5000 and called at 5300, 700 ms remain, so navigation is
            // delayed by that much. Called at 6200, the result is -200 and navigation runs at
            // once.
            var timeRemaining = MinSplashTime - (SystemClock.UptimeMillis() - _createTime);
            if (timeRemaining <= 0)
            {
                base.TriggerFirstNavigate();
            }
            else
            {
                RunOnUiThread(() => TimeMachine.Future(() => base.TriggerFirstNavigate(), timeRemaining));
            }
        }
	}
}
