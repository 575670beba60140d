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
        /// A location permission request made before navigating to a location.
        /// </summary>
        public const int NavigateRequestCode = LocationPermissionService.RequestCode + 1;
    }
}
