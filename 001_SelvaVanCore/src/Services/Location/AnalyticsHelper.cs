using MvvmCross.Platform;
using SelvaVan.Core.Constants;

namespace SelvaVan.Core.Services.Location
{
    /// <summary>
    /// Outcome of the location permission request that is reported to analytics.
    /// </summary>
    public enum LocationPermissionEnabledType
    {
        Allowed
    }

    /// <summary>
    /// Sends the location permission outcome as a permissions event.
    /// </summary>
    public static class AnalyticsHelper
    {
        public static void TrackGPSSuccess(LocationPermissionEnabledType type)
        {
            Mvx.Resolve<IAnalyticsService>().SendEvent(AnalyticsKeys.PermissionsCategory, AnalyticsKeys.LocationEnabledAction, type.ToString());
        }
    }
}
