/*
 * Captures one side of a check with the camera and turns it into image bytes for the deposit view
 * model. Preview frames arrive in OnPreviewFrame and are posted to a background HandlerThread.
 * There the native ImageProcessing call looks for four corners, and corners forming near-right
 * angles are briefly kept and drawn on CheckScanPreview. Tapping the overlay takes a picture, and
 * OnPictureTaken runs ProcessPicture on the thread pool. ProcessPicture crops, deskews and makes
 * black-and-white and colour versions of the picture, then stores the bytes or toasts the errors.
 * _processingPreviewFrame and _processingPicture gate new frame work and new pictures, and the
 * preview restarts after every picture attempt.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelvaVan.Core;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using Com.Vertifi.Imageproc;
using Microsoft.AppCenter.Analytics;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using Java.Util;
using Java.Lang;

using Android.Support.V7.Widget;
using System.IO;
using Android.Util;
using Camera = Android.Hardware.Camera;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Behind,
        Name = "selvavan.droid.activities.dashboard.deposit.ScanCheckActivity",
        HardwareAccelerated = false
    )]
    public class ScanCheckActivity : AldevoActivity<ScanCheckViewModel>, IPreviewListener, Camera.IPictureCallback, IWorkflowFinalizer
    {
        const float VIPViewportAspect = 2.2f;
        /// <summary>
        /// ProcessPreviewFrame accepts a frame only if each of the four corner angles lies within
        /// 85 to 95 degrees, both bounds inclusive.
        /// </summary>
        const float VIPCornerAngleMin = 85f;
        const float VIPCornerAngleMax = 95f;

        protected override int LayoutResource => Resource.Layout.ScanCheckActivity;
        /// <summary>
        /// Phones and tablets default to landscape, but OnResume and OnPause may override
        /// RequestedOrientation on some devices.
        /// </summary>
        protected override ScreenOrientation HandheldOrientation => ScreenOrientation.Landscape;
        protected override ScreenOrientation TabletOrientation => ScreenOrientation.Landscape;

        CheckScanPreview _checkScanPreview;
        ImageView _previewImageColor;
        ViewGroup _overlay, _instructions;
        Button _backButton;
        ImageView _flashButton;
        /// <summary>
        /// _vip is rebuilt whenever IsFront changes, because the ImageProcessing constructor takes
        /// the side being scanned.
        /// </summary>
        ImageProcessing _vip;
        /// <summary>
        /// A scratch buffer that the native corner search fills: four corners as x,y pairs at
        /// indices 0 to 7.
        /// </summary>
        int[] _corners = new int[8];
        HandlerThread _previewFrameProcessor;
        Handler _previewFrameHandler;
        /// <summary>
        /// The width and height of the processed front colour JPEG. It stays null until a front
        /// scan succeeds and is passed to the crop calls only when scanning the back.
        /// </summary>
        Rect _frontImageRect = null;
        bool _processingPreviewFrame, _processingPicture;
        /// <summary>
        /// The corners last accepted as well framed. This same array instance is assigned to
        /// CheckScanPreview.Corners after every frame.
        /// </summary>
        int[] _lastKnownCorners = new int[8];
        /// <summary>
        /// The time in milliseconds until which the accepted corners survive frames that lose a
        /// corner; -1 means no grace period is running.
        /// </summary>
        long _timeDeferredDisable = -1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // Immersive with HideNavigation keeps the navigation bar hidden while the user touches
            // the screen, so the camera view stays full screen.
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.Immersive | SystemUiFlags.HideNavigation);

            _vip = new ImageProcessing(ViewModel.IsFront);

            _checkScanPreview = FindViewById<CheckScanPreview>(Resource.Id.preview);
            _overlay = FindViewById<ViewGroup>(Resource.Id.overlay);
            _previewImageColor = FindViewById<ImageView>(Resource.Id.previewImageColor);
            _instructions = FindViewById<ViewGroup>(Resource.Id.instructions);
            _backButton = FindViewById<Button>(Resource.Id.back);
            _flashButton = FindViewById<ImageView>(Resource.Id.flash);

            _overlay.Click += OnOverlayClick;
            _backButton.Click += OnBackButtonPressed;
            ViewModel.PropertyChanged += OnPropertyChanged;
            _flashButton.Click += OnFlashClick;

            // Hide instructions views after 2.5 seconds

            _instructions.PostDelayed(() =>
            {
                _instructions.Visibility = ViewStates.Gone;
            }, 2500);

            // Corner detection runs on this dedicated looper thread rather than the UI thread. It
            // is quit in OnDestroy.
            _previewFrameProcessor = new HandlerThread("preview_frame_processor");
            _previewFrameProcessor.Start();
            _previewFrameHandler = new Handler(_previewFrameProcessor.Looper);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // This applies only where Android81Check is true and only while the view model's
            // LoopCounter is below 10. Tablets follow the sensor; phones are forced to landscape
            // and add one to the counter. Example: each phone resume and pause adds one, so after
            // five resume/pause cycles the counter reaches 10 and the overrides stop.
            if ((Android81Check() == true) && ViewModel.LoopCounter < 10)
            {
                if (Resources.GetBoolean(Resource.Boolean.isTablet))
                {
                    RequestedOrientation = ScreenOrientation.Sensor;
                }
                else
                {
                    ViewModel.LoopCounter++;
                    RequestedOrientation = ScreenOrientation.Landscape;
                }
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Mirrors OnResume, except that phones are set to portrait on leaving. It shares the
            // same ten-step counter.
            if ((Android81Check() == true) && ViewModel.LoopCounter < 10)
            {
                if (Resources.GetBoolean(Resource.Boolean.isTablet))
                {
                    RequestedOrientation = ScreenOrientation.Sensor;
                }
                else
                {
                    ViewModel.LoopCounter++;
                    RequestedOrientation = ScreenOrientation.Portrait;
                }
            }
        }

        /// <summary>
        /// Returns true only on API level 27. For the one manufacturer string checked, it is true
        /// only when the model string also matches. Every other manufacturer gets true. Both
        /// comparisons trim the values and ignore case.
        /// </summary>
        private bool Android81Check()
        {
            if (((int)Build.VERSION.SdkInt) == 27)
            {

                if ((Build.Manufacturer.Trim().Equals("LGE", StringComparison.CurrentCultureIgnoreCase)) && (Build.Model.Trim().Equals("nexus 5x", StringComparison.CurrentCultureIgnoreCase)))
                {
                    return true;
                }
                else if (Build.Manufacturer.Trim().Equals("LGE", StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Ends the preview looper so no further frame work runs. EnsureCameraReleased below
            // then frees the camera held by the preview view.
            _previewFrameProcessor.QuitSafelyCompat();

            _overlay.Click -= OnOverlayClick;
            _backButton.Click -= OnBackButtonPressed;
            ViewModel.PropertyChanged -= OnPropertyChanged;
            _checkScanPreview.EnsureCameraReleased();
            _flashButton.Click -= OnFlashClick;
        }

        void OnFlashClick(object sender, EventArgs args)
        {
            // OnPictureTaken forces the flash off again when a picture is being processed.
            _checkScanPreview.Flash = !_checkScanPreview.Flash;
        }

        void OnCornersWithinGuidesChanged(bool cornersWithinGuides)
        {
            ViewModel.CornersWithinGuides = cornersWithinGuides;
        }

        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only IsFront matters here. A change of side needs a new ImageProcessing for that
            // side and hides the previous side's thumbnail. When switching to the back, the
            // instructions show again for 2.5 seconds.
            if (args.PropertyName == "IsFront")
            {
                _vip = new ImageProcessing(ViewModel.IsFront);

                _previewImageColor.Visibility = ViewStates.Gone;

                if (ViewModel.IsFront == false)
                {
                    _instructions.Visibility = ViewStates.Visible;

                    _instructions.PostDelayed(() =>
                    {
                        _instructions.Visibility = ViewStates.Gone;
                    }, 2500);
                }
            }
        }

        void OnOverlayClick(object sender, EventArgs eventArgs)
        {
            // Taps are ignored while a picture is processing; ProcessPicture's finally block
            // clears the flag.
            if (_processingPicture == false)
            {
                _checkScanPreview.TakePicture(this);
            }
        }

        void OnBackButtonPressed(object sender, EventArgs eventArgs)
        {
            OnBackPressed();
        }

        public void OnPreviewFrame(byte[] data, Camera camera)
        {
            // New frames are skipped while a frame is being processed or a picture is in progress.
            // Camera parameters, the viewport and the rotation are read on the callback thread and
            // captured into the posted work.
            if (_processingPreviewFrame == false && _processingPicture == false)
            {
                var cameraSizePreview = camera.GetParameters().PreviewSize;
                var cameraSizePicture = camera.GetParameters().PictureSize;
                RectF rectPreviewViewport = _checkScanPreview.RectViewportPreview; // in Android display coordinate system (rotate 90 degrees cw)
                int rotateDegrees = (int)_checkScanPreview.Rotation;

                _previewFrameHandler.Post(() =>
                {
                    ProcessPreviewFrame(data, rotateDegrees, cameraSizePreview, _corners, rectPreviewViewport);
                });
            }
        }

        void ProcessPreviewFrame(byte[] data, int rotateDegrees, Camera.Size previewSize, int[] corners, RectF rectPreviewViewport)
        {
            // Marks a frame in progress. It is cleared on the UI thread once the corners have been
            // handed to the preview.
            _processingPreviewFrame = true;

            // The native side expects the viewport to be in the natural display orientation of the device,
            // while we have calculated it in Android's magic display coordinate system.

            RectF rectNativeViewport = new RectF(rectPreviewViewport);
            // The viewport is normalised to 0 to 1, so a 180-degree rotation mirrors it on both
            // axes. Example: Left 0.2 and Right 0.7 become Left 0.3 and Right 0.8. Other rotations
            // pass the viewport through unchanged.
            if (rotateDegrees == 180)
            {
                rectNativeViewport.Left   = 1.0f - rectPreviewViewport.Right;
                rectNativeViewport.Top    = 1.0f - rectPreviewViewport.Bottom;
                rectNativeViewport.Right  = 1.0f - rectPreviewViewport.Left;
                rectNativeViewport.Bottom = 1.0f - rectPreviewViewport.Top;
            }
            Rect previewSizeRect = new Rect(0, 0, previewSize.Width, previewSize.Height);
            // The native call writes the corners it finds into corners as x,y pairs. The preview
            // size gives the frame's pixel dimensions.
            ImageProcessing.OnCropImageYUV(data, previewSizeRect, rectNativeViewport, corners);


            // Each angle is measured at one corner against its two neighbours: corner 0 with 1 and
            // 3, corner 1 with 0 and 2, corner 3 with 0 and 2, and corner 2 with 1 and 3. The
            // corners therefore run in order around the quadrilateral.
            double angle1 = CalculateAngle(corners[0], corners[1], corners[2], corners[3], corners[6], corners[7]);
            double angle2 = CalculateAngle(corners[2], corners[3], corners[0], corners[1], corners[4], corners[5]);
            double angle3 = CalculateAngle(corners[6], corners[7], corners[0], corners[1], corners[4], corners[5]);
            double angle4 = CalculateAngle(corners[4], corners[5], corners[2], corners[3], corners[6], corners[7]);

            var countOfCornersFound = 0;

            // A corner counts as found only when both coordinates are above zero, so a corner at
            // x=0 or y=0 counts as missing.
            if (corners[0] > 0 && corners[1] > 0)
            {
                countOfCornersFound++;
            }

            if (corners[2] > 0 && corners[3] > 0)
            {
                countOfCornersFound++;
            }

            if (corners[4] > 0 && corners[5] > 0)
            {
                countOfCornersFound++;
            }

            if (corners[6] > 0 && corners[7] > 0)
            {
                countOfCornersFound++;
            }

            var currentMillis = JavaSystem.CurrentTimeMillis();
            // A frame is accepted only with all four corners found and every angle in range. A
            // zero-length side gives a NaN angle, which fails every range check. Accepted corners
            // are copied out and kept for 400 ms past this frame.
            if (countOfCornersFound == 4 && (angle1 >= VIPCornerAngleMin && angle1 <= VIPCornerAngleMax) && (angle2 >= VIPCornerAngleMin && angle2 <= VIPCornerAngleMax) && (angle3 >= VIPCornerAngleMin && angle3 <= VIPCornerAngleMax) && (angle4 >= VIPCornerAngleMin && angle4 <= VIPCornerAngleMax))
            {
                _timeDeferredDisable = currentMillis + 400;

                _lastKnownCorners[0] = corners[0];
                _lastKnownCorners[1] = corners[1];
                _lastKnownCorners[2] = corners[2];
                _lastKnownCorners[3] = corners[3];
                _lastKnownCorners[4] = corners[4];
                _lastKnownCorners[5] = corners[5];
                _lastKnownCorners[6] = corners[6];
                _lastKnownCorners[7] = corners[7];
            }

            // The corners are cleared only when the grace period has passed and a corner is
            // missing. Four corners with bad angles leave the last accepted set in place. Example:
            // acceptance at t=1000 sets 1400. A three-corner frame at 1200 keeps the corners, and
            // one at 1500 clears them and sets -1, after which any frame with a missing corner
            // clears at once.
            if (currentMillis >= _timeDeferredDisable && countOfCornersFound < 4)
            {
                _lastKnownCorners[0] = 0;
                _lastKnownCorners[1] = 0;
                _lastKnownCorners[2] = 0;
                _lastKnownCorners[3] = 0;
                _lastKnownCorners[4] = 0;
                _lastKnownCorners[5] = 0;
                _lastKnownCorners[6] = 0;
                _lastKnownCorners[7] = 0;

                _timeDeferredDisable = -1;
            }

            // The corners are published on the UI thread, and only then is the frame flag cleared
            // for the next frame.
            RunOnUiThread(() => { _checkScanPreview.Corners = _lastKnownCorners; _processingPreviewFrame = false; });
        }

        /// <summary>
        /// Returns the angle at the anchor, in degrees, between the vectors to p1 and p2, as acos
        /// of the dot product over the product of their lengths. Example: anchor (0,0), p1 (10,0)
        /// and p2 (0,10) give a dot product of 0 and acos 0, which is 90 degrees.
        /// </summary>
        double CalculateAngle(int anchorX, int anchorY, int p1X, int p1Y, int p2X, int p2Y)
        {
            var v1v2 = ((p1X - anchorX) * (p2X - anchorX)) + ((p1Y - anchorY) * (p2Y - anchorY));
            var magV1 = Java.Lang.Math.Hypot(p1X - anchorX, p1Y - anchorY);
            var magV2 = Java.Lang.Math.Hypot(p2X - anchorX, p2Y - anchorY);
            var theta = System.Math.Acos(v1v2 / (magV1 * magV2)) * (180 / System.Math.PI);

            return theta;
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();

            System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced, blocking: true);
        }

        public void OnPictureTaken(byte[] data, Camera camera)
        {
            // Only a callback made while no picture is processing starts work. The flag then
            // blocks new frame work and overlay taps until ProcessPicture's finally block resets
            // it.
            if (_processingPicture == false)
            {
                _processingPicture = true;

                var listErrors = new List<string> { };

                var cameraSizePreview = camera.GetParameters().PreviewSize;
                var cameraSizePicture = camera.GetParameters().PictureSize;
                RectF rectViewportPhoto = _checkScanPreview.RectViewportPhoto; // in Android display coordinate system (rotate 90 degrees cw)

                _checkScanPreview.Flash = false; // Don't allow the flash to remain enabled while image is processed to avoid distracting the user

                // The task is not awaited, so ProcessPicture handles its own exceptions.
                Task.Run(() =>
                {
                    return ProcessPicture(data, listErrors, rectViewportPhoto, cameraSizePicture);
                });
            }
        }

        async Task ProcessPicture(byte[] data, List<string> listErrors, RectF rectViewportPhoto, Camera.Size cameraSizePicture)
        {
            // The finally block reads pictureSuccess to decide whether to show errors.
            bool pictureSuccess = false;

            try
            {
                ViewModel.IsLoading = true;

                DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                int screenWidth = displayMetrics.WidthPixels;
                int screenHeight = displayMetrics.HeightPixels;
                float screenDensity = displayMetrics.Density;

                var options = new Android.Graphics.BitmapFactory.Options { InPurgeable = true, InInputShareable = true };
                // The camera JPEG is decoded to a bitmap, and data is then set to null so this
                // method no longer holds the byte array.
                var bmpPhoto = Android.Graphics.BitmapFactory.DecodeByteArray(data, 0, data.Length, options);
                data = null;

                var point = new Point[4];
                var rectPictureSize = new Rect(0, 0, cameraSizePicture.Width, cameraSizePicture.Height);

                var arrListError = new ArrayList();
                // Locates the check in the full photo and crops it. When scanning the back, the
                // front image's rectangle is passed in; for the front, null is passed. point is
                // filled here and then reused by the transform step.
                var bmpColor = _vip.OnProcessImageCropLocate(bmpPhoto, point, arrListError, ViewModel.IsFront ? null : _frontImageRect, rectViewportPhoto, rectPictureSize);
                // The full-size photo is recycled as soon as the cropped colour bitmap exists.
                bmpPhoto.Recycle();
                bmpPhoto = null;

                CopyArrayListToList(arrListError, listErrors);
                // Only errors from the locate step reach analytics, because later steps append to
                // listErrors after this call.
                FireErrorAnalyticsToAppCenter(listErrors);

                // Work continues only with a cropped bitmap and no locate errors. Otherwise the
                // finally block shows the errors or the generic message.
                if (bmpColor != null && listErrors.Count == 0)
                {
                    // Check skew and attempt to fix
                    arrListError = new ArrayList();
                    bmpColor = _vip.OnProcessImageCropTransform(bmpColor, point, arrListError, ViewModel.IsFront ? null : _frontImageRect);
                    CopyArrayListToList(arrListError, listErrors);

                    if (listErrors.Count == 0)
                    {
                        // The black-and-white preparation runs only if the transform reported no
                        // errors.
                        _vip.OnProcessImageBWBindImage(bmpColor);
                    }

                    MemoryStream baos = new MemoryStream();
                    bmpColor.Compress(Bitmap.CompressFormat.Jpeg, ViewModel.ImageCompressionPercentForColorDroid, baos);
                    var colorImage = baos.ToArray();
                    await baos.FlushAsync();
                    baos.Close();

                    if (ViewModel.IsFront == true)
                    {
                        var optionsFI = new Android.Graphics.BitmapFactory.Options { InJustDecodeBounds = true, InSampleSize = 1 };
                        Android.Graphics.BitmapFactory.DecodeByteArray(colorImage, 0, colorImage.Length, optionsFI);
                        // Decoding with InJustDecodeBounds reads only the JPEG's width and height.
                        // This rectangle is what back-side processing later receives.
                        _frontImageRect = new Rect(0, 0, optionsFI.OutWidth, optionsFI.OutHeight);

                        ViewModel.FrontImageColorData = colorImage;
                    }

                    // Scales the thumbnail to screen width times density and never enlarges it.
                    // Example: 1080 px at density 2.625 gives 2835, so a 4000 px wide bitmap
                    // scales by about 0.71 and a 1600 px one keeps scale 1.
                    float scale = screenWidth * screenDensity / bmpColor.Width;
                    if (scale > 1) scale = 1;
                    Bitmap bmpColorThumb = Bitmap.CreateScaledBitmap(bmpColor, (int)(bmpColor.Width * scale), (int)(bmpColor.Height * scale), false);

                    // Posted to the view because this method runs off the UI thread.
                    _previewImageColor.Post(() =>
                    {
                        _previewImageColor.SetImageBitmap(bmpColorThumb);
                        _previewImageColor.Visibility = ViewStates.Visible;
                    });

                    if (listErrors.Count == 0)
                    {
                        arrListError = new ArrayList();
                        // Errors from the black-and-white step are appended to listErrors.
                        Bitmap bmpBW = _vip.OnProcessImageBWDrawImageAuto(arrListError);
                        CopyArrayListToList(arrListError, listErrors);

                        // Do not check for presence of MICR line when scanning the front of the check.
                        if (ViewModel.IsFront == false)
                        {
                            RemoveErrorFromList(listErrors, "MICRLOCATE");
                        }

                        // Check for presence of upside down check error.
                        // If present, rotate color check 180 degrees and continue processing.
                        if (listErrors.Contains("UpsideDown"))
                        {
                            listErrors.Remove("UpsideDown");
                            Matrix rotateMatrix = new Matrix();
                            rotateMatrix.PostRotate(180);
                            bmpColor = Bitmap.CreateBitmap(bmpColor, 0, 0, bmpColor.Width, bmpColor.Height, rotateMatrix, true);

                            baos = new MemoryStream();
                            bmpColor.Compress(Bitmap.CompressFormat.Jpeg, ViewModel.ImageCompressionPercentForColorDroid, baos);
                            colorImage = baos.ToArray();
                            await baos.FlushAsync();
                            baos.Close();

                            if (ViewModel.IsFront == true)
                            {
                                ViewModel.FrontImageColorData = colorImage;
                            }
                        }

                        // Success requires an empty list after the black-and-white step and the
                        // removals above.
                        if (listErrors.Count == 0)
                        {
                            MemoryStream baosBW = new MemoryStream();
                            bmpBW.Compress(Bitmap.CompressFormat.Png, ViewModel.ImageCompressionPercentForBandWDroid, baosBW);
                            var bwImage = baosBW.ToArray();
                            await baos.FlushAsync();
                            baosBW.Close();

                            pictureSuccess = true;

                            // The bytes go to the view model on the UI thread: FrontImageBWData
                            // for the front, BackImageData for the back.
                            RunOnUiThread(() =>
                            {
                                if (ViewModel.IsFront == true)
                                {
                                    ViewModel.FrontImageBWData = bwImage;
                                }
                                else
                                {
                                    ViewModel.BackImageData = bwImage;
                                }
                            });
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Exceptions are only logged. pictureSuccess stays false, so the finally block
                // shows the errors gathered so far or the generic message.
                Log.Error("ProcessPicture", exc.Message);
            }
            finally
            {
                // Runs on every outcome. On failure it clears loading, hides the thumbnail and
                // toasts the errors, or the generic text if none were recorded. It always clears
                // the picture flag and restarts the preview. On success, IsLoading is left
                // unchanged here.
                RunOnUiThread(() => {
                    //show generic error messages if picture was unsuccessful
                    if (!pictureSuccess)
                    {    
                        ViewModel.IsLoading = false;
                        _previewImageColor.Visibility = ViewStates.Gone;

                        //Set up error display message here
                        if (listErrors.Count > 0)
                        {
                            var listMessages = ViewModel.GetFriendlyMessages(listErrors);
                            // Joins the friendly messages one per line. Example: messages A and B
                            // become A, a line break, then B.
                            var strErrors = listMessages.Aggregate((s1, s2) => s1 + "\n" + s2);

                            Toast.MakeText(this, strErrors, ToastLength.Long).Show();
                        }
                        else
                        {
                            Toast.MakeText(this, "Error processing picture. Please try again.", ToastLength.Long).Show();
                        }
                    }
                    
                    _processingPicture = false;
                    _checkScanPreview.StartPreview();
                });
            }
        }

        /// <summary>
        /// Appends each item of the Java list, cast to string, to toList without clearing toList. A
        /// null or empty source adds nothing.
        /// </summary>
        static void CopyArrayListToList(ArrayList fromListArr, List<string> toList)
        {
            if (fromListArr == null || fromListArr.Size() == 0)
            {
                return;
            }

            var iter = fromListArr.Iterator();
            while (iter.HasNext)
            {
                var item = (string)iter.Next();
                toList.Add(item);
            }
        }

        private void RemoveErrorFromList(List<string> listErrors, string errorToRemove)
        {
            // Removes every entry equal to errorToRemove, ignoring case.
            if (listErrors.Contains(errorToRemove, StringComparer.OrdinalIgnoreCase))
            {
                listErrors.RemoveAll(n => n.Equals(errorToRemove, StringComparison.OrdinalIgnoreCase));
            }
        }

        private void FireErrorAnalyticsToAppCenter(List<string> listErrors)
        {
            // Sends one App Center event for each non-blank error. The event is named from the
            // side being scanned and the error code, with the error and the platform user agent as
            // properties. A null or empty list sends nothing.
            if (listErrors != null && listErrors.Count > 0)
            {
                var platformInformation = Mvx.Resolve<IPlatformInfoService>().UserAgent;
                var productContext = ViewModel.IsFront
                        ? "Mobile Deposit - Front Camera"
                        : "Mobile Deposit - Back Camera";

                foreach (var error in listErrors.Where(n => n != null && !string.IsNullOrWhiteSpace(n.ToString())))
                {
                    var eventName = productContext + " - " + error.ToString();
                    var properties = new Dictionary<string, string> { { productContext, error.ToString() }, { "Device Information", platformInformation } };
                    Analytics.TrackEvent(eventName, properties);
                }
            }
        }

        public void FinalizeWorkflow(FinalizeWorkflowPresentationHint hint)
        {
            var messenger = Mvx.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>();
            // The DepositFinalizeMessage carrying the hint is published inside the action
            // registered with the view model, not here. The activity then finishes at once.
            ViewModel.RegisterOnResumeAction(() =>
            {
                messenger.Publish(new DepositWorkflowContainerActivity.DepositFinalizeMessage(this, hint));
            });

            Finish();
        }
    }

    public class BoldCheckScanHintValueConverter : MvxValueConverter<string>
    {
        string _front;
        string _back;

        /// <summary>
        /// Both hint strings are loaded from resources on first use and then cached.
        /// </summary>
        string _Front => _front ?? (_front = Android.App.Application.Context.Resources.GetString(Resource.String.check_scan_hint_front));
        string _Back => _back ?? (_back = Android.App.Application.Context.Resources.GetString(Resource.String.check_scan_hint_back));

        protected override object Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            int first, last;

            // The front hint is checked first, so if both hints appear, only the front is bolded,
            // and only its first occurrence. Example: a five-character hint at index 10 gives
            // first 10 and last 15, bolding characters 10 to 14.
            if(value.Contains(_Front))
            {
                first = value.IndexOf(_Front, StringComparison.CurrentCulture);
                last = first + _Front.Length;
            }
            else if(value.Contains(_Back))
            {
                first = value.IndexOf(_Back, StringComparison.CurrentCulture);
                last = first + _Back.Length;
            }
            else
            {
                // When neither hint is present, the plain string is returned instead of a
                // spannable.
                return value;
            }

            var spannableString = new Android.Text.SpannableStringBuilder(value);
            spannableString.SetSpan(
                new Android.Text.Style.StyleSpan(TypefaceStyle.Bold),
                first,
                last,
                Android.Text.SpanTypes.ExclusiveExclusive
            );
            return spannableString;
        }
    }
}
