/*
 * Opens an app update page in whatever app can view the given URL, starting from the current top
 * activity. If no activity can handle that URL, it falls back to the Play Store web page for this
 * app's own package name.
 */
using Android.App;
using Android.Content;
using Android.Net;
using SelvaVan.Core.Services.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace SelvaVan.Droid.Services.Platform
{
    public class AppUpdateService : IAppUpdateService
    {
        private readonly IMvxAndroidCurrentTopActivity _activity;

        public AppUpdateService(IMvxAndroidCurrentTopActivity activity)
        {
            _activity = activity;
        }

        public void LaunchAppUpdateSite(string AppUpdateUrl)
        {
            // The package name is read before the try block so the fallback can build its store
            // URL.
            var appPackageName = _activity.Activity.PackageName;
            try
            {
                var intent = new Intent(Intent.ActionView, Uri.Parse(AppUpdateUrl));
                intent.AddFlags(ActivityFlags.NewTask);
                _activity.Activity.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var intent = new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName));
                intent.AddFlags(ActivityFlags.NewTask);
                _activity.Activity.StartActivity(intent);
            }
        }
    }
}
