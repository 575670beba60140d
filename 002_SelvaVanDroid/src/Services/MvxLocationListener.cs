/*
 * Adapts Android's location listener to an IMvxLocationReceiver by forwarding each of the four
 * callbacks, with arguments unchanged, to the owner given at construction. Extending
 * Java.Lang.Object lets Android hold the instance as a Java listener.
 */
using Android.Locations;
using Android.OS;
using Java.Lang;

namespace SelvaVan.Droid.Services
{
	public class MvxLocationListener : Object, ILocationListener
	{
		private readonly IMvxLocationReceiver _owner;

		public MvxLocationListener(IMvxLocationReceiver owner)
		{
			_owner = owner;
		}

		public void OnLocationChanged(global::Android.Locations.Location location)
		{
			_owner.OnLocationChanged(location);
		}

		public void OnProviderDisabled(string provider)
		{
			_owner.OnProviderDisabled(provider);
		}

		public void OnProviderEnabled(string provider)
		{
			_owner.OnProviderEnabled(provider);
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
			_owner.OnStatusChanged(provider, status, extras);
		}
	}
}
