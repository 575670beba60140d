/*
 * Checks whether any installed activity can handle an implicit intent with the given action.
 */
using Android.Content;
using Android.Content.PM;

namespace SelvaVan.Droid.Utilities
{
    public static class Intents
    {
        public static bool IsIntentAvailable(Context context, string action)
        {
            var packageManager = context.PackageManager;

            var intent = new Intent(action);
            // MatchDefaultOnly keeps only activities in the DEFAULT category, which are the ones
            // startActivity would resolve for an implicit intent.
            var list = packageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            if (list.Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
