/*
 * Carries whether the screen turned on (true) or off (false).
 */
using System;

namespace SelvaVan.Droid.Services
{
	public class ScreenStateChangedEventArgs : EventArgs
	{
		public bool ScreenOn { get; private set; }

		public ScreenStateChangedEventArgs(bool screenOn)
		{
			ScreenOn = screenOn;
		}
	}
}
