/*
 * Stops a HandlerThread's looper: from API 18 on it uses QuitSafely, which lets already-due
 * messages run, and below that it uses Quit.
 */
using Android.OS;

namespace SelvaVan.Droid.Extensions
{
    public static class HandlerThreadExtensions
    {
        public static bool QuitSafelyCompat(this HandlerThread thread)
        {
            if ((int)Build.VERSION.SdkInt >= 18)
                return thread.QuitSafely();
            return thread.Quit();
        }
    }
}
