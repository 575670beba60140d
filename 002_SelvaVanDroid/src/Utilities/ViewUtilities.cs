/*
 * Converts density-independent pixels to pixels using the application's display density.
 */
using Android.App;

namespace SelvaVan.Droid.Utilities
{
    public static class ViewUtilities
    {
        public static int DpToPx(float dp)
        {
            var density = Application.Context.Resources.DisplayMetrics.Density;
            // The cast truncates, so 10 dp at density 2.75 gives 27.5 and then 27.
            return (int) (((float) dp) * density);
        }
    }
}
