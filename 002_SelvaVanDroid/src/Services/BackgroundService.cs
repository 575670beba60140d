/*
 * Tracks whether the app is in the background. A single flag is fed from three places. A
 * memory-trim callback at the UI-hidden level or higher sets it, and so does a screen-off
 * broadcast; either one raises BackgroundStateChanged and resets the timeout timer. An activity
 * resume clears the flag after running the foreground path. The flag guards both directions, so
 * repeated trim or screen-off events fire once until the next resume. On return to the foreground,
 * the session is refreshed, and if a sign-off was flagged in the meantime, the login screen is
 * shown.
 */
using Android.App;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using System;

namespace SelvaVan.Droid.Services
{
	public class BackgroundService : IBackgroundService
	{
		private const string Tag = nameof(BackgroundService);
		private bool _backgrounded;

		public double TimeoutLength { get; set; }

		public event Action BackgroundStateChanged;

		public BackgroundService(IActivityResume activityResume, IScreenListener screenListener)
		{
			(Application.Context as AldevoApplication).TrimMemory += OnTrimMemory;
			activityResume.ActivityResumed += OnActivityResume;
			screenListener.ScreenStateChanged += OnScreenStateChanged;
		}

		private void OnActivityResume()
		{
			// A resume while the flag is false does nothing, so only the first resume after
			// backgrounding reaches the foreground path.
			if (_backgrounded)
			{
				// EnteredForeground runs before the flag is cleared, so IsBackgrounded still
				// returns true while it executes.
				EnteredForeground();
				_backgrounded = false;
			}
		}

		private void OnTrimMemory(TrimMemoryEventArgs args)
		{
			if (args.Level >= TrimMemory.UiHidden && !_backgrounded)
			{
				Android.Util.Log.Debug(Tag, "UI Hidden, going to background.");
				_backgrounded = true;
				FireBackgrounded();
			}
		}

		private void OnScreenStateChanged(ScreenStateChangedEventArgs args)
		{
			if (!args.ScreenOn && !_backgrounded)
			{
				Android.Util.Log.Debug(Tag, "Screen off, going to background.");
				_backgrounded = true;
				FireBackgrounded();
			}
		}

		private void FireBackgrounded()
		{
			BackgroundStateChanged?.Invoke();
			if (Mvx.CanResolve<ITimeoutService>())
			{
				Mvx.Resolve<ITimeoutService>().ResetTimerAfterBackgrounded();
				Mvx.Resolve<TimeoutListenerService>().IsSigningOff = false;
			}
		}

		public void EnteredBackground()
		{

		}

		public void EnteredForeground()
		{
			if (Mvx.CanResolve<ITimeoutService>())
				Mvx.Resolve<ITimeoutService>().RefreshSession().RunConcurrent();

			if (Mvx.CanResolve<TimeoutListenerService>())
			{
				if (Mvx.Resolve<TimeoutListenerService>().IsSigningOff.Value)
				{
					Mvx.Resolve<TimeoutListenerService>().IsSigningOff = false;
					Mvx.Resolve<TimeoutListenerService>().ShowLogin();
				}
			}
		}


		public bool IsBackgrounded()
		{
			return _backgrounded;
		}
	}
}
