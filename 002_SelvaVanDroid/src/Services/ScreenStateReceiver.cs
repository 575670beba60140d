/*
 * Broadcast receiver that hands each screen broadcast to a callback as event args.
 */
using Android.Content;
using System;

namespace SelvaVan.Droid.Services
{
	public class ScreenStateReceiver : BroadcastReceiver
	{
		private readonly Action<ScreenStateChangedEventArgs> _onReceive;

		public ScreenStateReceiver(Action<ScreenStateChangedEventArgs> onReceive)
		{
			_onReceive = onReceive;
		}

		public override void OnReceive(Context context, Intent intent)
		{
			// Any action other than ActionScreenOn is reported as screen off.
			_onReceive(new ScreenStateChangedEventArgs(intent.Action == Intent.ActionScreenOn));
		}
	}
}
