using SelvaVan.Droid.Services;

namespace SelvaVan.Droid.Constants
{
    /// <summary>
    /// Request codes of the runtime permission requests whose results the activities route back
    /// to the waiting permission service.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// The location permission request made by the location permission service.
        /// </summary>
        public const int LocatePermissionRequest = LocationPermissionService.RequestCode;

        /// <summary>
        /// The camera permission request made before navigating to the check scan.
        /// </summary>
        public const int NavigateRequestCode = CameraPermissionService.RequestCode;
    }
}
