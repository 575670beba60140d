// Stand-in for Vertifi's remote-deposit image processing library for Android (Com.Vertifi.Imageproc): finds the
// cheque corners in a preview frame and crops, deskews and thresholds the photo. The stand-in camera's picture is a
// plain image filling the guides, so the corners found are those of the guide viewport, cropping keeps the
// viewport part of the photo, the deskew keeps it as is, and the black-and-white image is the cropped one in grey.
using System;
using Android.Graphics;

namespace Com.Vertifi.Imageproc
{
    public class ImageProcessing : Java.Lang.Object
    {
        Bitmap _bound;
        public ImageProcessing(bool isFront) { IsFront = isFront; }
        public bool IsFront { get; }
        public static string Version => "StandIn 1.0";

        /// <summary>Fills corners (x,y of top-left, top-right, bottom-right, bottom-left) with the viewport's corners in preview pixels.</summary>
        public static void OnCropImageYUV(byte[] yuv, Rect previewSize, RectF viewport, int[] corners)
        {
            float w = previewSize.Width(), h = previewSize.Height();
            int l = (int)(viewport.Left * w), t = (int)(viewport.Top * h), r = (int)(viewport.Right * w), b = (int)(viewport.Bottom * h);
            int[] c = { l, t, r, t, r, b, l, b };
            Array.Copy(c, corners, Math.Min(c.Length, corners.Length));
        }

        public Bitmap OnProcessImageCropLocate(Bitmap photo, Point[] corners, Java.Util.ArrayList errors, Rect frontImageRect, RectF viewport, Rect pictureSize)
        {
            if (photo == null) { errors.Add("ImageDecode"); return null; }
            int l = (int)(viewport.Left * photo.Width), t = (int)(viewport.Top * photo.Height);
            int w = Math.Max(1, (int)(viewport.Width() * photo.Width)), h = Math.Max(1, (int)(viewport.Height() * photo.Height));
            if (frontImageRect != null && frontImageRect.Width() > 0)
            {
                // the back side takes the front's proportions
                h = Math.Max(1, Math.Min(photo.Height - t, w * frontImageRect.Height() / frontImageRect.Width()));
            }
            if (corners != null && corners.Length >= 4)
            {
                corners[0] = new Point(l, t); corners[1] = new Point(l + w, t); corners[2] = new Point(l + w, t + h); corners[3] = new Point(l, t + h);
            }
            var cropped = Bitmap.CreateBitmap(photo, Math.Max(0, l), Math.Max(0, t), Math.Min(w, photo.Width), Math.Min(h, photo.Height));
            return cropped;
        }

        public Bitmap OnProcessImageCropTransform(Bitmap image, Point[] corners, Java.Util.ArrayList errors, Rect frontImageRect) => image;

        public void OnProcessImageBWBindImage(Bitmap image) => _bound = image;

        public Bitmap OnProcessImageBWDrawImageAuto(Java.Util.ArrayList errors)
        {
            if (_bound == null) { errors.Add("NoImage"); return null; }
            var bw = Bitmap.CreateBitmap(_bound.Width, _bound.Height, Bitmap.Config.Argb8888);
            var pixels = new int[_bound.Width * _bound.Height];
            _bound.GetPixels(pixels, 0, _bound.Width, 0, 0, _bound.Width, _bound.Height);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                int lum = (((p >> 16) & 0xFF) * 299 + ((p >> 8) & 0xFF) * 587 + (p & 0xFF) * 114) / 1000;
                pixels[i] = lum < 128 ? unchecked((int)0xFF000000) : unchecked((int)0xFFFFFFFF);
            }
            bw.SetPixels(pixels, 0, _bound.Width, 0, 0, _bound.Width, _bound.Height);
            return bw;
        }
    }
}
