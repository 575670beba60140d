/*
 * Reports and requests Android fine-location permission as MvvmCross location permission values.
 * LocationPermission reads the current state: Granted when the app already holds the permission,
 * Denied when a top activity exists and Android says a rationale should be shown, and Unknown
 * otherwise. RequestPermissionAsync hands a fresh TaskCompletionSource to the permission provider
 * and then starts the system request on the current top activity. It completes only once that
 * registered source receives a Permission result.
 */
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using SelvaVan.Core.Services.Location;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Location;
using Permission = Android.Content.PM.Permission;

namespace SelvaVan.Droid.Services
{
    public class LocationPermissionService : ILocationPermissionService
    {

        #region Constructor(s)

        public LocationPermissionService(
            IRequestPermissionProvider requestPermissionProvider,
            IMvxAndroidCurrentTopActivity activity
        )
        {
            _requestPermissionProvider = requestPermissionProvider;
            _activity = activity;
        }

        #endregion

        #region ILocationPermissionService

        /// <summary>
        /// Passed with the request so the platform's result callback can tell this request apart
        /// from others.
        /// </summary>
        public const int RequestCode = 1536;
        //see: https://developer.android.com/reference/android/Manifest.permission#ACCESS_FINE_LOCATION
        public const string PermissionRequest = Manifest.Permission.AccessFineLocation;

        private readonly IMvxAndroidCurrentTopActivity _activity;
        private readonly IRequestPermissionProvider _requestPermissionProvider;

        public MvxLocationPermission LocationPermission
        {
            get
            {
                if (ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, PermissionRequest) ==
                    Permission.Granted)
                    return MvxLocationPermission.Granted;
                // Without a top activity there is nothing to ask about rationale, so the state
                // falls through to Unknown.
                if (_activity.Activity != null &&
                    ActivityCompat.ShouldShowRequestPermissionRationale(_activity.Activity, PermissionRequest))
                    return MvxLocationPermission.Denied;
                // Unknown covers both a permission never asked for and one Android no longer shows
                // a rationale for.
                return MvxLocationPermission.Unknown;
            }
        }

        public async Task<MvxLocationPermission> RequestPermissionAsync()
        {
            var grantResultSource =
                new TaskCompletionSource<Permission>();
            // Registration happens before RequestPermissions so the source is already in place
            // when a result comes back.
            _requestPermissionProvider.Register(grantResultSource);
            ActivityCompat.RequestPermissions(_activity.Activity, new[] { PermissionRequest }, RequestCode);
            var grantResult = await grantResultSource.Task;

            // Every result other than Granted maps to Denied, so this method never returns
            // Unknown.
            if (grantResult == Permission.Granted)
                return MvxLocationPermission.Granted;
            return MvxLocationPermission.Denied;
        }

        #endregion
    }
}
