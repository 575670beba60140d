/*
 * Registers a ScreenStateReceiver for screen on and off broadcasts, records the latest state in
 * ScreenOn and re-raises it as ScreenStateChanged. ScreenOn starts true and changes only on a
 * broadcast.
 */
using Android.App;
using Android.Content;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Droid.Utilities;
using System;

namespace SelvaVan.Droid.Services
{
	public class ScreenListener : IScreenListener
	{
		public bool ScreenOn { get; private set; } = true;

		public event Action<ScreenStateChangedEventArgs> ScreenStateChanged;

		public ScreenListener()
		{
			var filter = new IntentFilter();
			filter.AddAction(Intent.ActionScreenOn);
			filter.AddAction(Intent.ActionScreenOff);
			Application.Context.RegisterReceiver(new ScreenStateReceiver(OnScreenStateChanged), filter);
		}

		private void OnScreenStateChanged(ScreenStateChangedEventArgs args)
		{
			ScreenOn = args.ScreenOn;
			ScreenStateChanged?.Invoke(args);
		}
	}
}
