/*
 * Runs a camera preview on a SurfaceView and draws the check-capture guides over it. InitCamera
 * opens camera 0 and picks a preview size and a picture size whose aspect ratios match. It then
 * stores the viewport fractions and passes each preview frame to the hosting Context through
 * IPreviewListener. Callers push detected corner points into Corners, which recolours the guides
 * and raises CornersWithinGuidesChanged when the result flips. TakePicture and OnAutoFocus share
 * the _pictureCallback, _focusing and _attemptedToAutoFocus flags to run a focus-then-shoot
 * sequence. The surface callbacks start the preview and, when the surface is destroyed, release
 * the camera; StartPreview reopens it through InitCamera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Camera = Android.Hardware.Camera;

namespace SelvaVan.Droid.Views
{
    [Register("selvavan.droid.views.CheckScanPreview")]
    public class CheckScanPreview : SurfaceView, ISurfaceHolderCallback, Camera.IPreviewCallback, Camera.IAutoFocusCallback
    {
        /// <summary>
        /// The viewport is 2.2 times as wide as it is tall. Photo widths of 1920 are tried first
        /// and 1600 second. Preview sizes wider than 1.85:1 are rejected. Preview and photo aspects
        /// may differ by up to 1.5% of the photo aspect.
        /// </summary>
        private const float VIPViewportAspect = 2.2f;
        private const int VIPMinPhotoSizeOptimal = 1920;
        private const int VIPMinPhotoSize = 1600;
        private const float VIPMaxViewAspect = 1.85f;
        private const float VIPAspectRatioTolerance = 0.015f;

        // Painted item drawables
        private readonly Paint _rectPaint;
        /// <summary>
        /// This paint is switched between white and _green by the Corners setter, so the guides
        /// turn green while the detected corners sit inside them.
        /// </summary>
        private readonly Paint _guidePaint;
        private readonly Color _green;
        /// <summary>
        /// The bottom margin is 40 dp larger than the other margins. OnDraw and
        /// AreCornersWithinGuides both use these values, so the drawn guides and the check use the
        /// same bounds.
        /// </summary>
        private int _guideLength;
        private int _guideMargin;
        private int _guideMarginBottom;
        /// <summary>
        /// This path and rect are reused by OnDraw on every frame.
        /// </summary>
        private Path _path;
        private Rect _rect;

        // Corner guide bounds touched event.
        public event Action<bool> CornersWithinGuidesChanged;
        private bool _cornersWithinGuides;
        /// <summary>
        /// _focusing is true while an autofocus run is pending. _attemptedToAutoFocus becomes true
        /// after a failed focus, and later TakePicture calls then shoot without focusing.
        /// </summary>
        private bool _focusing;
        private bool _attemptedToAutoFocus;
        /// <summary>
        /// Holds eight values as four x,y points (indexes 0-1, 2-3, 4-5, 6-7).
        /// AreCornersWithinGuides tests them as top-left, top-right, bottom-right and bottom-left.
        /// </summary>
        private int[] _corners;
        private IPreviewListener _previewListener;
        /// <summary>
        /// This is non-null while a capture is in progress, and TakePicture ignores new requests
        /// during that time.
        /// </summary>
        private Camera.IPictureCallback _pictureCallback;
        private Camera _camera;

        public CheckScanPreview(Context context) : this(context, null) { }

        public CheckScanPreview(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public CheckScanPreview(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _green = new Color(ContextCompat.GetColor(context, Resource.Color.GreenValid));

            _rectPaint = new Paint();
            _rectPaint.Color = new Color(ContextCompat.GetColor(context, Resource.Color.GreenValid));
            _rectPaint.SetStyle(Paint.Style.Stroke);
            _rectPaint.StrokeWidth = Utilities.ViewUtilities.DpToPx(3);

            _guidePaint = new Paint();
            _guidePaint.Color = Color.White;
            _guidePaint.SetStyle(Paint.Style.Stroke);
            _guidePaint.StrokeWidth = Utilities.ViewUtilities.DpToPx(3);

            _guideLength = context.Resources.GetDimensionPixelSize(Resource.Dimension.CheckThinLength);
            _guideMargin = Utilities.ViewUtilities.DpToPx(40);
            _guideMarginBottom = _guideMargin + Utilities.ViewUtilities.DpToPx(40);

            _path = new Path();
            _rect = new Rect();

            // SurfaceView skips OnDraw by default, so this call is needed for the guides and the
            // corner outline to appear.
            SetWillNotDraw(false);
            // The display size is used for size selection in InitCamera and as the fallback
            // measure, before any layout has run.
            WindowWidth = Resources.DisplayMetrics.WidthPixels;
            WindowHeight = Resources.DisplayMetrics.HeightPixels;

            InitCamera();
        }

        public int WindowWidth { get; set; }
        public int WindowHeight { get; set; }
        /// <summary>
        /// Reports true only when a camera is open and its flash mode is torch. The setter does
        /// nothing when there is no camera or when torch is unsupported.
        /// </summary>
        public bool Flash
        {
            get
            {
                var parameters = _camera?.GetParameters();

                // torch off/on
                return parameters?.FlashMode == "torch";
            }
            set
            {
                var parameters = _camera?.GetParameters();
                if (parameters == null)
                    return;

                if (parameters.SupportedFlashModes?.Contains("torch") == true)
                {
                    parameters.FlashMode = value ? "torch" : "off";
                    _camera.SetParameters(parameters);
                }
            }
        }

        /// <summary>
        /// Both rects hold fractions of 0 to 1 of the preview frame and the photo, not pixels, and
        /// they are set only after a valid size pair is found.
        /// </summary>
        public RectF RectViewportPreview { get; private set; }
        public RectF RectViewportPhoto { get; private set; }

        /// <summary>
        /// Once a preview size is chosen, the view measures to that size in pixels and ignores the
        /// parent's measure specs. Otherwise it uses the display size.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_camera?.GetParameters()?.PreviewSize != null)
            {
                Camera.Size previewsize = _camera.GetParameters().PreviewSize;
                SetMeasuredDimension(previewsize.Width, previewsize.Height);
                return;
            }
            SetMeasuredDimension(WindowWidth, WindowHeight);
        }

        public int[] Corners
        {
            get { return _corners; }
            // The value needs at least eight entries, because AreCornersWithinGuides reads indexes
            // 0-7 without checking the length. Invalidate triggers a redraw with the new outline
            // and guide colour.
            set
            {
                _corners = value;
                CornersWithinGuides = AreCornersWithinGuides();
                if (CornersWithinGuides)
                {
                    _guidePaint.Color = _green;
                }
                else
                {
                    _guidePaint.Color = Color.White;
                }
                Invalidate();
            }
        }

        public bool CornersWithinGuides
        {
            get { return _cornersWithinGuides; }
            // The event fires only on a real change, so setting the same value over and over
            // raises nothing.
            set
            {
                var oldValue = CornersWithinGuides;
                _cornersWithinGuides = value;
                if (oldValue != _cornersWithinGuides)
                {
                    CornersWithinGuidesChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Example with _guideMargin 120, _guideMarginBottom 240, Right 1080 and Bottom 1920: the
        /// top-left point needs x and y of at least 120. The top-right point needs x of at most
        /// 960. The bottom points need y of at most 1680.
        /// </summary>
        private bool AreCornersWithinGuides()
        {
            if (Corners[0] < _guideMargin)
                return false;
            if (Corners[1] < _guideMargin)
                return false;
            if (Corners[2] > (Right - _guideMargin))
                return false;
            if (Corners[3] < _guideMargin)
                return false;

            if (Corners[4] > (Right - _guideMargin))
                return false;
            if (Corners[5] > (Bottom - _guideMarginBottom))
                return false;

            if (Corners[6] < _guideMargin)
                return false;
            if (Corners[7] > (Bottom - _guideMarginBottom))
                return false;

            return true;
        }

        /// <summary>
        /// Only two L-shaped guides are drawn, one at the top-left and one at the bottom-right of
        /// the margin box. A bottom-right guide is therefore drawn at (right, bottom) going left
        /// and up.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            GetDrawingRect(_rect);

            // Draw corner guides
            int left = _guideMargin;
            int top = _guideMargin;
            int right = _rect.Right - _guideMargin;
            int bottom = _rect.Bottom - _guideMarginBottom;

            // Draw corner bounding guides
            _path.Reset();
            _path.MoveTo(left, top + _guideLength);
            _path.LineTo(left, top);
            _path.LineTo(left + _guideLength, top);
            // Top left
            canvas.DrawPath(_path, _guidePaint);

            _path.Reset();
            _path.MoveTo(right - _guideLength, bottom);
            _path.LineTo(right, bottom);
            _path.LineTo(right, bottom - _guideLength);
            // Bottom right
            canvas.DrawPath(_path, _guidePaint);

            // With no corners set, only the guides are drawn.
            if (Corners == null)
                return;

            // Make sure there are valid corners.
            if (Corners[0] != 0 && Corners[1] != 0 && Corners[2] != 0 && Corners[3] != 0 && Corners[4] != 0 && Corners[5] != 0 && Corners[6] != 0 && Corners[7] != 0)
            {
                // Draw corner line from index 0, 2, 4, 6
                _path.Reset();
                _path.MoveTo(Corners[0], Corners[1]);
                _path.LineTo(Corners[2], Corners[3]);
                _path.LineTo(Corners[4], Corners[5]);
                _path.LineTo(Corners[6], Corners[7]);
                _path.Close();
                canvas.DrawPath(_path, _rectPaint);
            }
        }

        /// <summary>
        /// Uses the orientation of the first back-facing camera found and needs Context to be an
        /// Activity. Example: a sensor orientation of 90 with the display at Rotation90 gives (90 -
        /// 90 + 360) % 360 = 0. At Rotation270 it gives 180. The result rotates both the preview
        /// and the captured JPEG.
        /// </summary>
        private void SetRotation(Camera.Parameters parameters)
        {
            Camera.CameraInfo camInfo = new Camera.CameraInfo();
            int cameraCount = Camera.NumberOfCameras;
            for (int camIdx = 0; camIdx < cameraCount; camIdx++)
            {
                Camera.GetCameraInfo(camIdx, camInfo);
                // We only want to target back-facing camera
                if (camInfo.Facing == CameraFacing.Back)
                {
                    int degrees = 0;
                    switch (((Activity)Context).WindowManager.DefaultDisplay.Rotation)
                    {
                        case SurfaceOrientation.Rotation0:
                            degrees = 0;
                            break;
                        case SurfaceOrientation.Rotation90:
                            degrees = 90;
                            break;
                        case SurfaceOrientation.Rotation180:
                            degrees = 180;
                            break;
                        case SurfaceOrientation.Rotation270:
                            degrees = 270;
                            break;
                    }
                    int displayRotation = (camInfo.Orientation - degrees + 360) % 360;
                    _camera.SetDisplayOrientation(displayRotation);
                    parameters.SetRotation(displayRotation);

                    break;
                }
            }
        }

        /// <summary>
        /// Any exception here is caught and dropped, so a failure shows up only as a camera that
        /// was never opened or a preview that never starts. A camera opened earlier is released
        /// first, so calling this again reopens it cleanly.
        /// </summary>
        public void InitCamera()
        {
            try
            {
                if (_camera != null)
                {
                    _camera.Release();
                    _camera = null;
                }

                _camera = Camera.Open(0);

                Camera.Parameters parameters = _camera.GetParameters();

                var focusModes = parameters.SupportedFocusModes;
                if (focusModes != null)
                {
                    // For image captures, do not set 'continuous-video'
                    if (focusModes.Contains(Camera.Parameters.FocusModeContinuousPicture))
                    {
                        parameters.FocusMode = Camera.Parameters.FocusModeContinuousPicture;
                    }
                    else if (focusModes.Contains(Camera.Parameters.FocusModeAuto))
                    {
                        parameters.FocusMode = Camera.Parameters.FocusModeAuto;
                    }
                }
                List<Camera.Size> listPreviewSizes = new List<Camera.Size>(parameters.SupportedPreviewSizes);
                List<Camera.Size> listPhotoSizes = new List<Camera.Size>(parameters.SupportedPictureSizes);

                bool found = false;
                if (listPreviewSizes != null && listPhotoSizes != null)
                {
                    // Preview sizes are sorted largest first and photo sizes smallest first.
                    // FindBestSize therefore picks the largest usable preview with the smallest
                    // photo that meets the width floor. The 1920 floor is tried before the 1600
                    // floor.
                    listPreviewSizes.Sort(SizeComparatorDescending.Instance);
                    listPhotoSizes.Sort(SizeComparatorAscending.Instance);

                    found = FindBestSize(listPreviewSizes, listPhotoSizes, VIPMinPhotoSizeOptimal, parameters);
                    if (!found)
                    {
                        found = FindBestSize(listPreviewSizes, listPhotoSizes, VIPMinPhotoSize, parameters);
                    }
                }

                // When no pair matches, a toast is shown and setup stops. The camera stays open
                // but gets no parameters, listener or surface callback.
                if (!found)
                {
                    Toast.MakeText(Context, "No Valid Photo Configuration Found", ToastLength.Long).Show();
                    return;
                }

                RectViewportPreview = new RectF();
                RectViewportPreview.Left = 0.005f;
                RectViewportPreview.Right = 0.995f;

                // Example: with a 1920 px preview and a 1280 px longer display side, dscale = 1 -
                // 1280/1920 ≈ 0.333. That gives Left ≈ 0.167 and Right ≈ 0.833.
                if ((float)parameters.PreviewSize.Width > Math.Max(WindowWidth, WindowHeight))
                {
                    // We have to shrink the viewport so it is within the Window
                    float dscale = 1.0f - (float)Math.Max(WindowWidth, WindowHeight) / (float)parameters.PreviewSize.Width;
                    RectViewportPreview.Left = dscale / 2.0f;
                    RectViewportPreview.Right = 1.0f - dscale / 2.0f;
                }

                // The height fraction is chosen so the viewport is 2.2 times as wide as it is tall
                // in preview pixels. For 1280x720 and a 0.99 span: 1280 × 0.99 / 2.2 = 576 px, and
                // 576 / 720 = 0.8, so Top is 0.1 and Bottom is 0.9.
                float verticalDimension = (float)parameters.PreviewSize.Width * (RectViewportPreview.Right - RectViewportPreview.Left) / VIPViewportAspect;

                verticalDimension /= (float)parameters.PreviewSize.Height;
                RectViewportPreview.Top = 0.5f - verticalDimension / 2.0f;
                RectViewportPreview.Bottom = 0.5f + verticalDimension / 2.0f;

                RectViewportPhoto = new RectF();
                RectViewportPhoto.Left = RectViewportPreview.Left;
                RectViewportPhoto.Right = RectViewportPreview.Right;

                // The photo height fraction is recomputed from the picture size, so the photo crop
                // also keeps 2.2:1 in photo pixels. For 1920x1080: 864 / 1080 = 0.8.
                verticalDimension = (float)parameters.PictureSize.Width * (RectViewportPhoto.Right - RectViewportPhoto.Left) / VIPViewportAspect;

                verticalDimension /= (float)parameters.PictureSize.Height;
                RectViewportPhoto.Top = 0.5f - verticalDimension / 2.0f;
                RectViewportPhoto.Bottom = 0.5f + verticalDimension / 2.0f;

                if (parameters.SupportedPreviewFormats != null)
                {
                    if (parameters.SupportedPreviewFormats.Where(s => s.IntValue() == (int)ImageFormatType.Nv21).Any())
                    {
                        parameters.PreviewFormat = ImageFormatType.Nv21;
                    }
                }

                // SetRotation must run before SetParameters, so the JPEG rotation it writes into
                // parameters is applied.
                SetRotation(parameters);
                _camera.SetParameters(parameters);
                _previewListener = Context as IPreviewListener;
                _camera.SetPreviewCallback(this);

                // Registering the holder callback lets SurfaceChanged and SurfaceDestroyed start
                // the preview and release the camera.
                Holder.AddCallback(this);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A preview size is skipped only when it is larger than the display on both axes, or when
        /// its width/height is above 1.85. For each remaining size, the first photo at least
        /// minPhotoWidth wide whose aspect matches within tolerance is accepted. Example: preview
        /// 1280x720 (1.778) accepts photo 1920x1080 (1.778) but rejects 4000x3000, because |1.333 -
        /// 1.778| / 1.333 ≈ 0.33. Sizes are written into parameters only when a match is found.
        /// </summary>
        private bool FindBestSize(IList<Camera.Size> listPreviewSizes, IList<Camera.Size> listPhotoSizes, int minPhotoWidth, Camera.Parameters parameters)
        {
            bool found = false;

            foreach (Camera.Size s in listPreviewSizes)
            {
                if (s.Width > Math.Max(WindowWidth, WindowHeight) && s.Height > Math.Min(WindowWidth, WindowHeight))
                    continue;
                if ((float)s.Width / (float)s.Height > VIPMaxViewAspect)
                    continue;

                float previewAspect = (float)s.Width / (float)s.Height;

                foreach (Camera.Size p in listPhotoSizes)
                {
                    float photoAspect = (float)p.Width / (float)p.Height;

                    if (p.Width >= minPhotoWidth && Math.Abs(photoAspect - previewAspect) / photoAspect <= VIPAspectRatioTolerance)
                    {
                        parameters.SetPictureSize(p.Width, p.Height);
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    parameters.SetPreviewSize(s.Width, s.Height);
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// With continuous-picture focus and no failed attempt, focus is switched to auto and
        /// AutoFocus runs after 100 ms; OnAutoFocus then takes the shot. In auto mode it focuses at
        /// once. In any other case, including after a failed focus, it shoots directly and clears
        /// the callback straight away.
        /// </summary>
        public void TakePicture(Camera.IPictureCallback cb)
        {
            //if pictureCallback has a value that means we're in the process of trying to take a picture
            if (_pictureCallback != null || _focusing)
            {
                return;
            }

            _pictureCallback = cb;

            try
            {
                var p = _camera.GetParameters();
                if (p.FocusMode == Camera.Parameters.FocusModeContinuousPicture && !_attemptedToAutoFocus)
                {
                    _camera.CancelAutoFocus();
                    if (p.SupportedFocusModes.Contains(Camera.Parameters.FocusModeAuto))
                    {
                        p.FocusMode = Camera.Parameters.FocusModeAuto;
                        _camera.SetParameters(p);
                    }
                    _focusing = true;
                    PostDelayed(() => _camera.AutoFocus(this), 100);
                }
                else
                {
                    if (p.FocusMode == Camera.Parameters.FocusModeAuto && !_attemptedToAutoFocus)
                    {
                        _focusing = true;
                        _camera.AutoFocus(this);
                    }
                    else
                    {
                        _camera?.CancelAutoFocus();
                        _focusing = false;

                        _camera.TakePicture(null, null, _pictureCallback);
                        _pictureCallback = null;
                    }
                }
            }
            catch (Exception)
            {
                // Eat this exception.
                _focusing = false;
                _pictureCallback = null;
            }
        }

        /// <summary>
        /// The flags are cleared 400 ms later on every path, and until then TakePicture ignores new
        /// requests. On success the stored callback receives the picture, and continuous-picture
        /// focus is restored 200 ms later. On failure the focus and metering areas are cleared and
        /// _attemptedToAutoFocus is set, so the next attempt skips focusing.
        /// </summary>
        public void OnAutoFocus(bool success, Camera camera)
        {
            try
            {
                _camera?.CancelAutoFocus();
                if (success)
                {
                    _camera?.TakePicture(null, null, _pictureCallback);

                    PostDelayed(() =>
                    {
                        var p = _camera?.GetParameters();
                        if (p != null)
                        {
                            if (p.SupportedFocusModes.Contains(Camera.Parameters.FocusModeContinuousPicture))
                            {
                                p.FocusMode = Camera.Parameters.FocusModeContinuousPicture;
                                _camera?.SetParameters(p);
                            }
                        };
                    }, 200);
                }
                else
                {
                    // Return the auto focus back to normal so we can focus again.
                    var p = _camera?.GetParameters();
                    if (p != null)
                    {
                        if (p.SupportedFocusModes.Contains(Camera.Parameters.FocusModeContinuousPicture))
                        {
                            p.FocusAreas = null;
                            p.MeteringAreas = null;
                            p.FocusMode = Camera.Parameters.FocusModeContinuousPicture;
                            _camera?.SetParameters(p);
                        };
                    }
                    _attemptedToAutoFocus = true;
                    Toast.MakeText(Context, "Failed to focus. Please try again.", ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
                // Eat the exception.
            }
            finally
            {
                // Happens no matter what, allows another capture attempt.
                PostDelayed(() =>
                {
                    _focusing = false;
                    _pictureCallback = null;
                }, 400);
            }
        }

        /// <summary>
        /// Each preview frame is passed on unchanged to the listener taken from Context in
        /// InitCamera.
        /// </summary>
        public void OnPreviewFrame(byte[] data, Camera camera)
        {
            _previewListener.OnPreviewFrame(data, camera);
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Android.Graphics.Format format, int width, int height)
        {
            // The preview starts only here, once the surface has a size, and not in
            // SurfaceCreated.
            StartPreview();
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
        }

        /// <summary>
        /// Destroying the surface releases the camera, and the next SurfaceChanged reopens it
        /// through StartPreview.
        /// </summary>
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            StopPreview();
        }

        /// <summary>
        /// This performs the same teardown as StopPreview but without catching exceptions, so
        /// failures reach the caller.
        /// </summary>
        public void EnsureCameraReleased()
        {
            if (_camera != null)
            {
                _camera.StopPreview();
                _camera.SetPreviewCallback(null);
                _camera.Release();
                _camera = null;
            }
        }

        /// <summary>
        /// When the camera was released, InitCamera reopens it. The start is then retried after 10
        /// ms, so the preview display and callback are set on the new instance. If reopening leaves
        /// no camera, no retry is posted.
        /// </summary>
        public void StartPreview()
        {
            try
            {
                if (_camera != null)
                {
                    _camera.SetPreviewDisplay(Holder);
                    _camera.SetPreviewCallback(this);
                    _camera.StartPreview();
                }
                else
                {
                    InitCamera();
                    if (_camera != null)
                    {
                        PostDelayed(() => { StartPreview(); }, 10);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Releasing the camera here, rather than only stopping it, is why StartPreview has to
        /// reopen it.
        /// </summary>
        private void StopPreview()
        {
            try
            {
                if (_camera != null)
                {
                    _camera.StopPreview();
                    _camera.SetPreviewCallback(null);
                    _camera.Release();
                    _camera = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Orders sizes by width and then by height, smallest first. InitCamera uses it on photo
        /// sizes so the smallest adequate photo is matched first.
        /// </summary>
        public class SizeComparatorAscending : IComparer<Camera.Size>
        {
            public static SizeComparatorAscending Instance = new SizeComparatorAscending();

            private SizeComparatorAscending() { }

            public int Compare(Camera.Size x, Camera.Size y)
            {
                var diff = x.Width - y.Width;
                if (diff != 0)
                    return diff;

                return x.Height - y.Height;
            }
        }

        /// <summary>
        /// This is the reverse order, largest first. It is used on preview sizes so the largest
        /// usable preview wins.
        /// </summary>
        public class SizeComparatorDescending : IComparer<Camera.Size>
        {
            public static SizeComparatorDescending Instance = new SizeComparatorDescending();

            private SizeComparatorDescending() { }

            public int Compare(Camera.Size x, Camera.Size y)
            {
                var diff = y.Width - x.Width;
                if (diff != 0)
                    return diff;

                return y.Height - x.Height;
            }
        }
    }
}
