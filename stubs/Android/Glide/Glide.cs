// Stand-in for Glide for Xamarin (Xamarin.Android.Glide: Com.Bumptech.Glide and its Request and Load.Engine
// namespaces): a request builder whose Into() decodes a data: URI (base64) or a local file with the stand-in
// BitmapFactory and sets the bitmap on the image view at once (no cache, no threads).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Com.Bumptech.Glide
{
    public sealed class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager(context);
        public static RequestManager With(View view) => new RequestManager(view.Context);
        public static RequestManager With(Android.App.Activity activity) => new RequestManager(activity);
        public static RequestManager With(Android.Support.V4.App.Fragment fragment) => new RequestManager(fragment.Context);
        /// <summary>
        /// Get builds a new instance on each call, whereas the real Glide.Get returns one shared
        /// singleton.
        /// </summary>
        public static Glide Get(Context context) => new Glide();
    }

    public class RequestManager : Java.Lang.Object
    {
        readonly Context _context;
        public RequestManager(Context context) { _context = context; }
        public RequestBuilder AsBitmap() => new RequestBuilder(_context, true);
        public RequestBuilder AsDrawable() => new RequestBuilder(_context, false);
        public RequestBuilder Load(string model) => AsDrawable().Load(model);
        public RequestBuilder Load(byte[] model) => AsDrawable().Load(model);
        public RequestBuilder Load(Java.Lang.Object model) => AsDrawable().Load(model);
        public void Clear(View view) { if (view is ImageView iv) iv.SetImageDrawable(null); }
    }

    public class RequestBuilder : Java.Lang.Object
    {
        readonly Context _context;
        readonly bool _asBitmap;
        object _model;
        Request.RequestOptions _options;
        int _placeholder, _error;
        internal RequestBuilder(Context context, bool asBitmap) { _context = context; _asBitmap = asBitmap; }
        public RequestBuilder Load(string model) { _model = model; return this; }
        public RequestBuilder Load(byte[] model) { _model = model; return this; }
        public RequestBuilder Load(Java.Lang.Object model) { _model = model?.ToString(); return this; }
        public RequestBuilder Apply(Request.RequestOptions options) { _options = options; return this; }
        public RequestBuilder Placeholder(int resourceId) { _placeholder = resourceId; return this; }
        public RequestBuilder Error(int resourceId) { _error = resourceId; return this; }
        public RequestBuilder Transition(Java.Lang.Object options) => this;
        public RequestBuilder Listener(Request.IRequestListener listener) { _listener = listener; return this; }
        Request.IRequestListener _listener;

        /// <summary>
        /// Only byte arrays, base64 data: URIs and local paths decode here; an http or https URL or
        /// a content URI yields null and takes the failure path, whereas real Glide fetches them.
        /// </summary>
        Bitmap Decode()
        {
            byte[] bytes = null;
            if (_model is byte[] b) bytes = b;
            else if (_model is string s)
            {
                if (s.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
                {
                    var comma = s.IndexOf(',');
                    if (comma > 0 && s.Substring(0, comma).EndsWith(";base64", StringComparison.OrdinalIgnoreCase))
                    {
                        try { bytes = Convert.FromBase64String(s.Substring(comma + 1)); } catch (FormatException) { bytes = null; }
                    }
                }
                else if (s.StartsWith("file://")) bytes = System.IO.File.Exists(s.Substring(7)) ? System.IO.File.ReadAllBytes(s.Substring(7)) : null;
                else if (System.IO.File.Exists(s)) bytes = System.IO.File.ReadAllBytes(s);
            }
            return bytes == null ? null : BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Into runs synchronously on the calling thread with no cache, and the bitmap is set
        /// before the listener runs, so a listener returning true cannot stop it as it can in real
        /// Glide, which loads in the background.
        /// </summary>
        public Request.Target.ITarget Into(ImageView view)
        {
            var placeholder = _placeholder != 0 ? _placeholder : _options?.PlaceholderId ?? 0;
            if (placeholder != 0) view.SetImageResource(placeholder);
            var bitmap = Decode();
            if (bitmap != null) { view.SetImageBitmap(bitmap); _listener?.OnResourceReady(bitmap, _model as Java.Lang.Object, null, Com.Bumptech.Glide.Load.DataSource.Local, true); }
            else
            {
                var error = _error != 0 ? _error : _options?.ErrorId ?? 0;
                if (error != 0) view.SetImageResource(error);
                _listener?.OnLoadFailed(new Com.Bumptech.Glide.Load.Engine.GlideException("Failed to load resource"), _model as Java.Lang.Object, null, true);
            }
            return new Request.Target.ImageViewTarget(view);
        }
        public Request.Target.ITarget Into(Request.Target.ITarget target)
        {
            var bitmap = Decode();
            // Placeholder and error resources are not used on this path.
            if (bitmap != null) target.OnResourceReady(bitmap, null); else target.OnLoadFailed(null);
            return target;
        }
    }
}

namespace Com.Bumptech.Glide.Load
{
    public enum DataSource { Local, Remote, DataDiskCache, ResourceDiskCache, MemoryCache }
    public enum DecodeFormat { PreferArgb8888, PreferRgb565 }
}

namespace Com.Bumptech.Glide.Load.Engine
{
    public sealed class DiskCacheStrategy : Java.Lang.Object
    {
        DiskCacheStrategy(string name) { Name = name; }
        public string Name { get; }
        public static readonly DiskCacheStrategy All = new DiskCacheStrategy("ALL");
        public static readonly DiskCacheStrategy None = new DiskCacheStrategy("NONE");
        public static readonly DiskCacheStrategy Data = new DiskCacheStrategy("DATA");
        public static readonly DiskCacheStrategy Resource = new DiskCacheStrategy("RESOURCE");
        public static readonly DiskCacheStrategy Automatic = new DiskCacheStrategy("AUTOMATIC");
    }
    public class GlideException : Java.Lang.Exception { public GlideException(string message) : base(message) { } }
}

namespace Com.Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        internal int PlaceholderId, ErrorId;
        public RequestOptions Placeholder(int resourceId) { PlaceholderId = resourceId; return this; }
        public RequestOptions Error(int resourceId) { ErrorId = resourceId; return this; }
        public RequestOptions InvokeDiskCacheStrategy(Load.Engine.DiskCacheStrategy strategy) { DiskCacheStrategy = strategy; return this; }
        public Load.Engine.DiskCacheStrategy DiskCacheStrategy { get; private set; } = Load.Engine.DiskCacheStrategy.Automatic;
        /// <summary>
        /// These transformations and the size override are ignored; the real options crop, fit or
        /// resize the decoded image.
        /// </summary>
        public RequestOptions CenterCrop() => this;
        public RequestOptions FitCenter() => this;
        public RequestOptions Override(int width, int height) => this;
        public RequestOptions Format(Load.DecodeFormat format) => this;
    }

    public interface IRequestListener : IJavaObject
    {
        bool OnLoadFailed(Load.Engine.GlideException e, Java.Lang.Object model, Target.ITarget target, bool isFirstResource);
        bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, Target.ITarget target, Load.DataSource dataSource, bool isFirstResource);
    }
}

namespace Com.Bumptech.Glide.Request.Target
{
    public interface ITarget : IJavaObject
    {
        void OnResourceReady(Java.Lang.Object resource, Java.Lang.Object transition);
        void OnLoadFailed(Drawable errorDrawable);
    }
    public class ImageViewTarget : Java.Lang.Object, ITarget
    {
        public ImageViewTarget(ImageView view) { View = view; }
        public ImageView View { get; }
        public virtual void OnResourceReady(Java.Lang.Object resource, Java.Lang.Object transition) { if (resource is Bitmap b) View.SetImageBitmap(b); else if (resource is Drawable d) View.SetImageDrawable(d); }
        public virtual void OnLoadFailed(Drawable errorDrawable) => View.SetImageDrawable(errorDrawable);
    }
    public abstract class SimpleTarget : Java.Lang.Object, ITarget
    {
        public abstract void OnResourceReady(Java.Lang.Object resource, Java.Lang.Object transition);
        public virtual void OnLoadFailed(Drawable errorDrawable) { }
    }
}
