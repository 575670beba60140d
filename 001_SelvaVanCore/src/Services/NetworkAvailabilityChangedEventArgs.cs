/*
 * Event arguments carrying one flag that says whether the network is now available.
 */
using System;

namespace SelvaVan.Core.Services
{
	public class NetworkAvailabilityChangedEventArgs : EventArgs
	{
		public bool NetworkAvailable { get; private set; }

		public NetworkAvailabilityChangedEventArgs (bool isNetworkAvailable)
		{
			NetworkAvailable = isNetworkAvailable;
		}
	}
}
