/*
 * Turns platform LocationManager updates into MvvmCross location callbacks. Start looks up the
 * system service, picks the best enabled provider for the requested accuracy and registers the
 * single listener. The listener calls back into the receiver methods, which convert each fix and
 * pass it to the stored success action, or report provider loss through the error action. Stop
 * unregisters the listener and clears the manager and provider, so Start can run again.
 */
using System;
using Android.Content;
using Android.Locations;
using Android.OS;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Plugins.Location;

namespace SelvaVan.Droid.Services
{
	/// <summary>
	/// Location watcher over the platform LocationManager, for devices without Play Services (no
	/// fused provider). Updates go through an MvxLocationListener to this receiver.
	/// </summary>
	public class MvxCompatLocationWatcher : IMvxLocationWatcher, IMvxLocationReceiver
	{
		private Context _context;
		private LocationManager _locationManager;
		private readonly MvxLocationListener _locationListener;
		private string _bestProvider;
		private Action<MvxGeoLocation> _success;
		private Action<MvxLocationError> _error;

		public MvxCompatLocationWatcher()
		{
			// This one listener instance lives as long as the watcher, because Stop must pass the
			// same object to RemoveUpdates to unregister it.
			_locationListener = new MvxLocationListener(this);
		}

		/// <summary>
		/// The context is resolved from the MvvmCross globals only on first use, so constructing
		/// the watcher does not touch the container.
		/// </summary>
		private Context Context => _context ?? (_context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext);

		public bool Started { get; private set; }

		public MvxGeoLocation CurrentLocation { get; private set; }

		public MvxGeoLocation LastSeenLocation { get; private set; }

		public event EventHandler<MvxValueEventArgs<MvxLocationPermission>> OnPermissionChanged;

		public void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error)
		{
			if (Started)
				throw new MvxException("You cannot start the MvxLocation service more than once");

			// The callbacks are stored before the checks below so that SendError can report setup
			// failures through them.
			_success = success;
			_error = error;

			// If an earlier Start found no provider, the manager is kept, so a retry throws here
			// until Stop clears it.
			if (_locationManager != null)
				throw new MvxException("You cannot start the MvxLocation service more than once");

			_locationManager = (LocationManager)Context.GetSystemService(Context.LocationService);
			if (_locationManager == null)
			{
				Mvx.Warning("Location Service Manager unavailable - returned null");
				SendError(MvxLocationErrorCode.ServiceUnavailable);
				return;
			}

			// Of the options, only accuracy feeds the criteria: Fine maps to Accuracy.Fine and any
			// other value maps to Coarse.
			var criteria = new Criteria
			{
				Accuracy = options.Accuracy == MvxLocationAccuracy.Fine ? Accuracy.Fine : Accuracy.Coarse
			};
			// Passing true limits the choice to enabled providers; null means no provider fits.
			_bestProvider = _locationManager.GetBestProvider(criteria, true);
			if (_bestProvider == null)
			{
				Mvx.Warning("Location Service Provider unavailable - returned null");
				SendError(MvxLocationErrorCode.ServiceUnavailable);
				return;
			}

			Started = true;
			// The interval is passed in milliseconds; for example, a TimeBetweenUpdates of 5
			// seconds becomes 5000.
			_locationManager.RequestLocationUpdates(_bestProvider, (long)options.TimeBetweenUpdates.TotalMilliseconds, options.MovementThresholdInM, _locationListener);
		}

		public void Stop()
		{
			if (_locationManager == null)
			{
				Mvx.Warning("Location Service Manager unavailable - returned null");
				return;
			}

			_locationManager.RemoveUpdates(_locationListener);
			_locationManager = null;
			_bestProvider = null;
			Started = false;
		}

		private void SendError(MvxLocationErrorCode code)
		{
			_error?.Invoke(new MvxLocationError(code));
		}

		private static MvxGeoLocation CreateLocation(Location androidLocation)
		{
			// Android reports fix time as milliseconds since the Unix epoch.
			var position = new MvxGeoLocation { Timestamp = DateTimeOffset.FromUnixTimeMilliseconds(androidLocation.Time) };
			var coords = position.Coordinates;

			// Optional values are copied only when the fix carries them; otherwise the defaults
			// stay.
			if (androidLocation.HasAltitude)
				coords.Altitude = androidLocation.Altitude;

			if (androidLocation.HasBearing)
				coords.Heading = androidLocation.Bearing;

			if (androidLocation.HasSpeed)
				coords.Speed = androidLocation.Speed;

			coords.Latitude = androidLocation.Latitude;
			coords.Longitude = androidLocation.Longitude;
			if (androidLocation.HasAccuracy)
				coords.Accuracy = androidLocation.Accuracy;

			return position;
		}

		#region IMvxLocationReceiver

		public void OnLocationChanged(Location androidLocation)
		{
			if (androidLocation == null)
			{
				Mvx.Trace("Android: Null location seen");
				return;
			}

			// A fix with double.MaxValue in either coordinate is dropped without any callback.
			if (androidLocation.Latitude == double.MaxValue || androidLocation.Longitude == double.MaxValue)
			{
				Mvx.Trace("Android: Invalid location seen");
				return;
			}

			MvxGeoLocation location;
			try
			{
				location = CreateLocation(androidLocation);
			}
			catch (Exception exception)
			{
				Mvx.Trace("Android: Exception seen in converting location " + exception.Message);
				return;
			}

			// Only fixes that converted without error reach these properties and the success
			// action.
			CurrentLocation = location;
			LastSeenLocation = location;
			_success?.Invoke(location);
		}

		public void OnProviderDisabled(string provider)
		{
			// The provider name is ignored, so an error is sent whichever provider is disabled.
			SendError(MvxLocationErrorCode.PositionUnavailable);
		}

		public void OnProviderEnabled(string provider)
		{
			// nothing to do
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
			switch (status)
			{
				case Availability.Available:
					break;
				case Availability.OutOfService:
				case Availability.TemporarilyUnavailable:
					SendError(MvxLocationErrorCode.PositionUnavailable);
					break;
				default:
					// Any status other than the three handled values throws from inside the
					// listener callback.
					throw new ArgumentOutOfRangeException(nameof(status));
			}
		}

		#endregion
	}
}
