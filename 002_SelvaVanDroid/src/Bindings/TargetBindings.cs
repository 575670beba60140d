/*
 * Custom MvvmCross target bindings that push view-model strings into Android views, plus one
 * binding that reports a view's state back. Three bindings fill an ImageView: from a drawable
 * resource name, through Glide from base64 PNG data, and by decoding base64 bytes directly. Each
 * of the three clears the image when the bound value is null. TransitionNameBinding sets a view's
 * shared-element transition name. CheckScanCornersBinding works the other way: it subscribes to a
 * CheckScanPreview event and passes the corner state to the source.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using Android.Support.V4.View;
using Android.Views;
using SelvaVan.Droid.Views;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Load.Engine;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.Target;

namespace SelvaVan.Droid.Bindings
{
    /// <summary>
    /// One-way binding that treats the bound string as the name of a drawable resource.
    /// </summary>
    public class ImageViewNameBinding : MvxAndroidTargetBinding
    {
        const string DrawableResourcePath = "drawable";

        public ImageViewNameBinding(ImageView target) : base(target)
        {

        }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        public override MvvmCross.Binding.MvxBindingMode DefaultMode
        {
            get { return MvvmCross.Binding.MvxBindingMode.OneWay; }
        }

        private ImageView ImageView
        {
            get { return Target as ImageView; }
        }

        protected override void SetValueImpl(object target, object value)
        {
            var imageView = target as ImageView;
            var val = value as string;

            if (val == null)
            {
                imageView.SetImageDrawable(null);
                return;
            }

            var resources = imageView.Context.Resources;
            // Looks up the name among the app package's drawables, so a value of "logo" resolves
            // to the id of R.drawable.logo. Android returns 0 when no drawable has that name.
            var resourceId = resources.GetIdentifier(val, DrawableResourcePath, imageView.Context.PackageName);
            imageView.SetImageResource(resourceId);
        }
    }

    /// <summary>
    /// One-way binding that loads a base64-encoded image string through Glide.
    /// </summary>
    public class ImageViewStringBitmapBinding : MvxAndroidTargetBinding
    {
        public ImageViewStringBitmapBinding(ImageView target) : base(target)
        {

        }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        public override MvvmCross.Binding.MvxBindingMode DefaultMode
        {
            get { return MvvmCross.Binding.MvxBindingMode.OneWay; }
        }

        private ImageView ImageView
        {
            get { return Target as ImageView; }
        }

        protected override void SetValueImpl(object target, object value)
        {
            var imageView = target as ImageView;
            var val = value as string;

            if (val == null)
            {
                imageView.SetImageDrawable(null);
                return;
            }
            // Prefixing the payload builds a data URI that Glide can load. Glide decodes it as a
            // bitmap off the UI thread and then sets it on the view.
            Glide.With(imageView)
                 .AsBitmap()
                 .Load("data:image/png;base64," + val)
                 .Into(imageView);
        }
    }
    /// <summary>
    /// One-way binding that decodes a base64 image string on the calling thread, with no caching.
    /// </summary>
    public class CheckImageStringBinding : MvxAndroidTargetBinding
    {
        public CheckImageStringBinding(ImageView target) : base(target) { }
        public override Type TargetType
        {
            get { return typeof(string); }
        }
        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }
        private ImageView ImageView
        {
            get { return Target as ImageView; }
        }
        protected override void SetValueImpl(object target, object value)
        {
            var imageView = target as ImageView;
            var val = value as string;

            if (val == null)
            {
                imageView.SetImageDrawable(null);
                return;
            }
            // The bitmap is decoded before it is set. BitmapFactory returns null when the bytes
            // are not a recognised image.
            Bitmap image = BitmapFromString(val);
            imageView.SetImageBitmap(image);
        }
        public Bitmap BitmapFromString(string imageData)
        {
            // Convert.FromBase64String throws FormatException when the string is not valid base64.
            var bytes = System.Convert.FromBase64String(imageData);
            return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// One-way binding that sets a view's transition name, used to match shared elements in
    /// animated transitions.
    /// </summary>
    public class TransitionNameBinding : MvxAndroidTargetBinding
    {
        public TransitionNameBinding(View target) : base(target)
        {

        }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        public override MvvmCross.Binding.MvxBindingMode DefaultMode
        {
            get { return MvvmCross.Binding.MvxBindingMode.OneWay; }
        }

        private View View
        {
            get { return Target as View; }
        }

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as View;
            var val = value as string;
            // A null value leaves any existing transition name in place.
            if (val != null)
            {
                // ViewCompat is used so the call works on every API level the support library
                // covers.
                ViewCompat.SetTransitionName(view, val);
            }
        }
    }

    /// <summary>
    /// Binding whose default mode sends the CheckScanPreview's corner state from the view back to
    /// the source.
    /// </summary>
    public class CheckScanCornersBinding : MvxAndroidTargetBinding
    {
        private bool _subscribed;

        public CheckScanCornersBinding(object target) : base(target)
        { }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        public override MvxBindingMode DefaultMode
        {
            // With OneWayToSource, changes flow only from the view through FireValueChanged.
            get { return MvxBindingMode.OneWayToSource; }
        }

        private CheckScanPreview CheckScanPreview
        {
            get { return Target as CheckScanPreview; }
        }

        protected override void SetValueImpl(object target, object value)
        {
            CheckScanPreview preview = target as CheckScanPreview;
            // The value must be a boxed bool, because the direct cast accepts nothing else.
            bool cornersWithinGuides = (bool)value;
            preview.CornersWithinGuides = cornersWithinGuides;
        }

        public override void SubscribeToEvents()
        {
            if (CheckScanPreview == null) { return; }

            // Each change of the corners-within-guides state is forwarded to the bound source
            // property.
            CheckScanPreview.CornersWithinGuidesChanged += OnCornersWithinGuidesChanged;
            _subscribed = true;
        }

        private void OnCornersWithinGuidesChanged(bool cornersWithinGuides)
        {
            FireValueChanged(cornersWithinGuides);
        }

        private void OnPinChanged(object sender, PinChangedEventArgs pinChangedEventArgs)
        {
            FireValueChanged(pinChangedEventArgs.PIN);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (isDisposing)
            {
                CheckScanPreview preview = CheckScanPreview;
                // The handler is removed only if SubscribeToEvents actually attached it.
                if (preview != null && _subscribed)
                {
                    preview.CornersWithinGuidesChanged -= OnCornersWithinGuidesChanged;
                    _subscribed = false;
                }
            }
        }
    }
}
