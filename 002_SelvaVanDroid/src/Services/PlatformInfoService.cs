/*
 * Supplies fixed Android identity strings plus device and app details that are read again on each
 * property access.
 */
using Android.Content.PM;
using SelvaVan.Core.Services;
using Android.App;
using Android.OS;
using Com.Vertifi.Imageproc;

namespace SelvaVan.Droid.Services
{
    public class PlatformInfoService : IPlatformInfoService
    {
        private const string AndroidFingerprint = "Fingerprint";
        private const string AndroidPlatform = "Android";
        private const string AndroidSource = "MobileAppAndroid";
        private const string AndroidUserAgent = "Android";
        private const string AndroidStoreName = "Google Play Store";

        public string FingerprintTechnologyName => AndroidFingerprint;
        /// <summary>
        /// Read from an app boolean resource, so the value follows whichever resource variant
        /// applies to the device.
        /// </summary>
        public bool IsTablet => Application.Context.Resources.GetBoolean(Resource.Boolean.IsTablet);
        public string Platform => AndroidPlatform;
        public string Source => AndroidSource;
        public string StoreName => AndroidStoreName;
        /// <summary>
        /// Joins three build values with single spaces, e.g. manufacturer M, model X and release 13
        /// give "M X 13".
        /// </summary>
        public string UserAgent => Build.Manufacturer + " " + Build.Model + " " + Build.VERSION.Release;
        /// <summary>
        /// Looks up the installed package's info with no flags and returns its version name.
        /// </summary>
        public string Version => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0)
            .VersionName;
        public string RemoteDepositVersion => ImageProcessing.Version;

    }
}
