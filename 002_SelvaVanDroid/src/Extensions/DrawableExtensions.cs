/*
 * Turns any Drawable into a Bitmap. A BitmapDrawable that already holds a bitmap returns that same
 * bitmap object, not a copy. Any other drawable is drawn through a Canvas into a new ARGB_8888
 * bitmap of its intrinsic size. A drawable that reports a zero or negative intrinsic size gets a
 * 1x1 bitmap.
 */
using Android.Graphics;
using Android.Graphics.Drawables;

namespace SelvaVan.Droid.Extensions
{
    public static class DrawableExtensions
    {
        public static Bitmap ToBitmap(this Drawable drawable)
        {
            Bitmap bitmap = null;

            var bitmapDrawable = drawable as BitmapDrawable;
            if (bitmapDrawable != null)
            {
                if (bitmapDrawable.Bitmap != null)
                    return bitmapDrawable.Bitmap;
            }

            if (drawable.IntrinsicWidth <= 0 || drawable.IntrinsicHeight <= 0)
            {
                bitmap = Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);
            }
            else
            {
                bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
            }

            var canvas = new Canvas(bitmap);
            // The bounds must match the canvas, or the drawable draws at whatever bounds it had
            // before.
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);

            return bitmap;
        }
    }
}
