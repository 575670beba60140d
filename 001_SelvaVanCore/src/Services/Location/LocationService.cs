/*
 * Runs continuous GPS tracking once location permission is available and republishes each position
 * as a LocationMessage on the MvvmCross messenger. Start checks the permission from a service
 * resolved from the Mvx container. When it is unknown, Start requests it asynchronously and
 * resumes in StartAfterPermission; when granted, it starts the watcher; when denied, it does
 * nothing. Stop halts the watcher, and DistanceBetween is passed through to a platform helper.
 */
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.Logging;
using System;
using MvvmCross.Platform;

namespace SelvaVan.Core.Services.Location
{
    /// <summary>
    /// Service responsible to helping with GPS location
    /// </summary>
    public class LocationService : ILocationService
    {
        #region .ctor

        public LocationService(IMvxLocationWatcher watcher, IMvxMessenger messenger, IPlatformLocationsHelperService locationsHelper, IMvxLog log)
        {
            _watcher = watcher;
            _locationsHelper = locationsHelper;
            _log = log;
            _messenger = messenger;
        }
        #endregion

        #region ILocationService implementation

        public void Start()
        {
            // Unknown means the user has not answered yet, so the request's continuation decides
            // whether to start.
            if (LocationPermissionService.LocationPermission == MvxLocationPermission.Unknown)
            {
                LocationPermissionService.RequestPermissionAsync().ContinueWith(StartAfterPermission);
            }
            else
            {
                if (LocationPermissionService.LocationPermission == MvxLocationPermission.Granted)
                {
                    StartWithPermission();
                }
            }
        }

        private void StartAfterPermission(System.Threading.Tasks.Task<MvxLocationPermission> requestTask)
        {
            if (requestTask.Result == MvxLocationPermission.Granted)
            {
                AnalyticsHelper.TrackGPSSuccess(LocationPermissionEnabledType.Allowed);
                StartWithPermission();
            }
            else if (requestTask.Result != MvxLocationPermission.Denied)
            {
                Start();
            }
        }

        public void Stop()
        {
            // Only a started watcher is stopped, and an exception from stopping it is swallowed
            // rather than passed to the caller.
            if (_watcher.Started)
            {
                try
                {
                    _watcher.Stop();
                }
                catch (Exception)
                {
                    //Do nothing if this fails.
                }
            }
        }

        public double DistanceBetween(MvxCoordinates pointA, MvxCoordinates pointB)
        {
            return _locationsHelper.DistanceBetween(pointA, pointB);
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Resolved from the Mvx container on every access rather than injected, so each check uses
        /// whichever instance is registered at that moment.
        /// </summary>
        private ILocationPermissionService LocationPermissionService { get { return Mvx.Resolve<ILocationPermissionService>(); } }
        #endregion

        #region Private methods

        /// <summary>
        /// Minimum movement, in metres, before the watcher reports a new position. No configuration
        /// in the app supplies it.
        /// </summary>
        private const int LocationServicesMovementThresholdInMeters = 100;

        private void StartWithPermission()
        {
            // The watcher is started only once. A repeat call skips starting it but still
            // publishes a position below. Updates use a 5-second interval and the 100 m movement
            // threshold.
            if (!_watcher.Started)
            {
                _watcher.Start(new MvxLocationOptions
                {
                    TrackingMode = MvxLocationTrackingMode.Continuous,
                    TimeBetweenUpdates = TimeSpan.FromSeconds(5),
                    MovementThresholdInM = LocationServicesMovementThresholdInMeters,
                },
                              LocationUpdated,
                              LocationError);
            }
            

            // Publishes a position straight away, preferring the current fix and falling back to
            // the last seen one, so subscribers need not wait for the first watcher callback.
            var lastPosition = _watcher.CurrentLocation ?? _watcher.LastSeenLocation;
            LocationUpdated(lastPosition);
        }

        private void LocationUpdated(MvxGeoLocation position)
        {
            var locationMessage = new LocationMessage(this, position);
            _messenger.Publish(locationMessage);
        }

        private void LocationError(MvxLocationError error)
        {
            // Watcher errors are only logged; nothing is published to subscribers.
            _log.Error("Location finding problem {0}", error.Code);
        }
        #endregion

        #region Variables

        private readonly IMvxLocationWatcher _watcher;
        private readonly IMvxMessenger _messenger;

        private readonly IPlatformLocationsHelperService _locationsHelper;
        private readonly IMvxLog _log;
        #endregion

        #region Internal classes
        public interface IPlatformLocationsHelperService
        {
            double DistanceBetween(MvxCoordinates pointA, MvxCoordinates pointB);
        }
        #endregion
    }
}
