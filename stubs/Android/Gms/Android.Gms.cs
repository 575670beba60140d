// Stand-in for Google Play services for Xamarin (Xamarin.GooglePlayServices.Maps, .Basement/.Base (Common) and
// .Analytics: Android.Gms.Maps, Android.Gms.Maps.Model, Android.Gms.Common, Android.Gms.Analytics): the map keeps
// its markers, camera and settings and answers GetMapAsync at once; Play services report themselves available;
// analytics hits are kept in memory (Tracker.Sent).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2, ServiceDisabled = 3, ServiceInvalid = 9;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        /// <summary>What the stand-in device answers (ConnectionResult.Success unless a test sets otherwise).</summary>
        public static int DeviceResult { get; set; } = ConnectionResult.Success;
        public int IsGooglePlayServicesAvailable(Context context) => DeviceResult;
    }

    public static class GooglePlayServicesUtil
    {
        public static int IsGooglePlayServicesAvailable(Context context) => GoogleApiAvailability.DeviceResult;
    }

    public class SignInButton : FrameLayout { public SignInButton(Context context) : base(context) { } }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Latitude is clamped to -90..90 as in the real LatLng, but longitude is not wrapped into
        /// -180..180 as the real class does, so a longitude of 190 stays 190.
        /// </summary>
        public LatLng(double latitude, double longitude) { Latitude = Math.Max(-90, Math.Min(90, latitude)); Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override bool Equals(object obj) => obj is LatLng o && o.Latitude == Latitude && o.Longitude == Longitude;
        public override int GetHashCode() => Latitude.GetHashCode() ^ Longitude.GetHashCode();
        public override string ToString() => $"lat/lng: ({Latitude},{Longitude})";
    }

    public sealed class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);
        /// <summary>
        /// Contains, Center and Including treat longitude as a plain interval; the real
        /// LatLngBounds handles bounds crossing the 180th meridian (southwest longitude above
        /// northeast), and its constructor rejects a southwest latitude above the northeast one.
        /// </summary>
        public bool Contains(LatLng point) => point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude && point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;
        public LatLngBounds Including(LatLng point) => new LatLngBounds(
            new LatLng(Math.Min(Southwest.Latitude, point.Latitude), Math.Min(Southwest.Longitude, point.Longitude)),
            new LatLng(Math.Max(Northeast.Latitude, point.Latitude), Math.Max(Northeast.Longitude, point.Longitude)));
        public sealed class Builder : Java.Lang.Object
        {
            readonly List<LatLng> _points = new List<LatLng>();
            public Builder Include(LatLng point) { _points.Add(point); return this; }
            public LatLngBounds Build()
            {
                if (_points.Count == 0) throw new Java.Lang.IllegalStateException("no included points");
                // Longitudes are a plain min and max here, while the real builder may choose
                // bounds across the 180th meridian when that span is narrower.
                return new LatLngBounds(new LatLng(_points.Min(p => p.Latitude), _points.Min(p => p.Longitude)), new LatLng(_points.Max(p => p.Latitude), _points.Max(p => p.Longitude)));
            }
        }
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; Tilt = tilt; Bearing = bearing; }
        public LatLng Target { get; }
        public float Zoom { get; }
        public float Tilt { get; }
        public float Bearing { get; }
        public sealed class Builder : Java.Lang.Object
        {
            LatLng _target = new LatLng(0, 0); float _zoom, _tilt, _bearing;
            public Builder() { }
            public Builder(CameraPosition previous) { _target = previous.Target; _zoom = previous.Zoom; _tilt = previous.Tilt; _bearing = previous.Bearing; }
            public Builder Target(LatLng location) { _target = location; return this; }
            public Builder Zoom(float zoom) { _zoom = zoom; return this; }
            public Builder Tilt(float tilt) { _tilt = tilt; return this; }
            public Builder Bearing(float bearing) { _bearing = bearing; return this; }
            public CameraPosition Build() => new CameraPosition(_target, _zoom, _tilt, _bearing);
        }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap bitmap, int resourceId, float hue) { Bitmap = bitmap; ResourceId = resourceId; Hue = hue; }
        public Bitmap Bitmap { get; }
        public int ResourceId { get; }
        public float Hue { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public const float HueRed = 0f, HueAzure = 210f, HueBlue = 240f, HueGreen = 120f;
        public static BitmapDescriptor FromBitmap(Bitmap image) => new BitmapDescriptor(image, 0, 0);
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public float Alpha { get; private set; } = 1f;
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        public MarkerOptions Visible(bool visible) { IsVisible = visible; return this; }
        /// <summary>
        /// Anchor is ignored, unlike the real MarkerOptions, which stores it for the marker.
        /// </summary>
        public MarkerOptions Anchor(float u, float v) => this;
    }

    public sealed class Marker : Java.Lang.Object
    {
        static int _next;
        internal Marker(MarkerOptions options) { Id = "m" + System.Threading.Interlocked.Increment(ref _next); Position = options.Position; Title = options.Title; Snippet = options.Snippet; Visible = options.IsVisible; Alpha = options.Alpha; Icon = options.Icon; }
        public string Id { get; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public bool Visible { get; set; }
        public float Alpha { get; set; }
        public BitmapDescriptor Icon { get; private set; }
        public Java.Lang.Object Tag { get; set; }
        public bool IsInfoWindowShown { get; private set; }
        public bool IsRemoved { get; private set; }
        public void SetIcon(BitmapDescriptor icon) => Icon = icon;
        public void ShowInfoWindow() => IsInfoWindowShown = true;
        /// <summary>
        /// Remove only sets IsRemoved; the marker stays in its map's list until GoogleMap.Clear,
        /// whereas the real Remove takes it off the map.
        /// </summary>
        public void Remove() => IsRemoved = true;
        public override bool Equals(object obj) => obj is Marker m && m.Id == Id;
        public override int GetHashCode() => Id.GetHashCode();
    }

    public sealed class VisibleRegion : Java.Lang.Object
    {
        public VisibleRegion(LatLng nearLeft, LatLng nearRight, LatLng farLeft, LatLng farRight, LatLngBounds latLngBounds)
        { NearLeft = nearLeft; NearRight = nearRight; FarLeft = farLeft; FarRight = farRight; LatLngBounds = latLngBounds; }
        public LatLng NearLeft { get; }
        public LatLng NearRight { get; }
        public LatLng FarLeft { get; }
        public LatLng FarRight { get; }
        public LatLngBounds LatLngBounds { get; }
    }

    public class Polyline : Java.Lang.Object { public void Remove() { } }
    /// <summary>
    /// Points given to Add are dropped, and Polyline.Remove and Circle.Remove do nothing.
    /// </summary>
    public class PolylineOptions : Java.Lang.Object { public PolylineOptions Add(LatLng point) => this; }
    public class Circle : Java.Lang.Object { public void Remove() { } }
    public class CircleOptions : Java.Lang.Object { }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback : IJavaObject { void OnMapReady(GoogleMap googleMap); }

    public static class MapsInitializer { public static int Initialize(Context context) => 0; }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(Func<CameraPosition, int, int, CameraPosition> apply) { Apply = apply; }
        internal Func<CameraPosition, int, int, CameraPosition> Apply { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate((c, w, h) => cameraPosition);
        /// <summary>
        /// Unlike the real factory, which fails if the map view has no size yet, this uses the size
        /// passed to Apply, which falls back to the display size.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate((c, w, h) => new CameraPosition(bounds.Center, FitZoom(bounds, w, h, padding), 0, 0));
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding) => new CameraUpdate((c, w, h) => new CameraPosition(bounds.Center, FitZoom(bounds, width, height, padding), 0, 0));
        /// <summary>The Web-Mercator zoom at which the bounds fit into the given pixel size.</summary>
        internal static float FitZoom(LatLngBounds b, int width, int height, int padding)
        {
            double w = Math.Max(1, (width <= 0 ? 1080 : width) - 2 * padding), h = Math.Max(1, (height <= 0 ? 1920 : height) - 2 * padding);
            double lngSpan = Math.Max(1e-9, b.Northeast.Longitude - b.Southwest.Longitude);
            double y(double lat) { var s = Math.Sin(lat * Math.PI / 180); return Math.Log((1 + s) / (1 - s)) / 2; }
            double latSpan = Math.Max(1e-9, (y(b.Northeast.Latitude) - y(b.Southwest.Latitude)) / Math.PI * 180);
            double zx = Math.Log(w * 360 / (256 * lngSpan), 2), zy = Math.Log(h * 360 / (256 * latSpan), 2);
            return (float)Math.Max(2, Math.Min(21, Math.Min(zx, zy)));
        }
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool MyLocationButtonEnabled { get; set; } = true;
        public bool ScrollGesturesEnabled { get; set; } = true;
        public bool ZoomGesturesEnabled { get; set; } = true;
        public bool RotateGesturesEnabled { get; set; } = true;
        public bool TiltGesturesEnabled { get; set; } = true;
        public void SetAllGesturesEnabled(bool enabled) { ScrollGesturesEnabled = ZoomGesturesEnabled = RotateGesturesEnabled = TiltGesturesEnabled = enabled; }
    }

    public sealed class Projection : Java.Lang.Object
    {
        readonly GoogleMap _map;
        internal Projection(GoogleMap map) { _map = map; }
        /// <summary>The region seen at the camera's zoom over the map view's size (Web-Mercator, no tilt).</summary>
        public VisibleRegion VisibleRegion
        {
            get
            {
                var c = _map.CameraPosition;
                double scale = 256 * Math.Pow(2, c.Zoom);
                double w = Math.Max(1, _map.ViewWidth), h = Math.Max(1, _map.ViewHeight);
                double halfLng = w / scale * 180;
                double cy = Math.Log(Math.Tan(Math.PI / 4 + c.Target.Latitude * Math.PI / 360));
                double dy = h / scale * Math.PI;
                double lat(double yy) => (2 * Math.Atan(Math.Exp(yy)) - Math.PI / 2) * 180 / Math.PI;
                var sw = new LatLng(lat(cy - dy), c.Target.Longitude - halfLng);
                var ne = new LatLng(lat(cy + dy), c.Target.Longitude + halfLng);
                return new VisibleRegion(sw, new LatLng(sw.Latitude, ne.Longitude), new LatLng(ne.Latitude, sw.Longitude), ne, new LatLngBounds(sw, ne));
            }
        }
    }

    /// <summary>A map that keeps its markers, camera and settings; camera moves end at once and raise CameraChange.</summary>
    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        readonly List<Marker> _markers = new List<Marker>();
        internal GoogleMap(MapView view) { View = view; }
        internal MapView View { get; }
        internal int ViewWidth => View?.Width > 0 ? View.Width : Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels;
        internal int ViewHeight => View?.Height > 0 ? View.Height : Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels;
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);
        public UiSettings UiSettings { get; } = new UiSettings();
        public Projection Projection => new Projection(this);
        public bool MyLocationEnabled { get; set; }
        public Marker AddMarker(MarkerOptions options) { var m = new Marker(options); _markers.Add(m); return m; }
        public void Clear() { foreach (var m in _markers) m.Remove(); _markers.Clear(); }
        public void MoveCamera(CameraUpdate update) => Move(update);
        public void AnimateCamera(CameraUpdate update) => Move(update);
        /// <summary>
        /// The move ends before this returns and OnFinish runs at once; the real map animates over
        /// time and may call OnCancel instead.
        /// </summary>
        public void AnimateCamera(CameraUpdate update, int durationMs, ICancelableCallback callback) { Move(update); callback?.OnFinish(); }
        public void AnimateCamera(CameraUpdate update, ICancelableCallback callback) { Move(update); callback?.OnFinish(); }
        void Move(CameraUpdate update)
        {
            CameraPosition = update.Apply(CameraPosition, ViewWidth, ViewHeight);
            CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition));
            CameraIdle?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler<CameraChangeEventArgs> CameraChange;
        public event EventHandler CameraIdle;
        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;
        public event EventHandler<MapClickEventArgs> MapClick;
        IInfoWindowAdapter _infoAdapter;
        IOnInfoWindowClickListener _infoClick;
        IOnMarkerClickListener _markerClick;
        public void SetInfoWindowAdapter(IInfoWindowAdapter adapter) => _infoAdapter = adapter;
        public void SetOnInfoWindowClickListener(IOnInfoWindowClickListener listener) => _infoClick = listener;
        /// <summary>
        /// Padding is ignored, so the projection and bounds fitting do not allow for it as the real
        /// map does.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
        /// <summary>Stands for the user tapping a marker: the marker listener runs, then (unless it consumed the tap) the info window opens.</summary>
        public void TapMarker(Marker marker)
        {
            var args = new MarkerClickEventArgs(false, marker);
            MarkerClick?.Invoke(this, args);
            // An unconsumed tap opens the info window without moving the camera, whereas the real
            // map also centers the camera on the marker.
            if (_markerClick?.OnMarkerClick(marker) == true || args.Handled) return;
            // Both adapter methods are called and their views discarded; the real map calls
            // GetInfoContents only when GetInfoWindow returns null.
            _infoAdapter?.GetInfoWindow(marker);
            _infoAdapter?.GetInfoContents(marker);
            marker.ShowInfoWindow();
        }
        /// <summary>Stands for the user tapping a marker's open info window.</summary>
        public void TapInfoWindow(Marker marker) { _infoClick?.OnInfoWindowClick(marker); InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker)); }

        public interface IInfoWindowAdapter : IJavaObject { Android.Views.View GetInfoContents(Marker marker); Android.Views.View GetInfoWindow(Marker marker); }
        public interface IOnInfoWindowClickListener : IJavaObject { void OnInfoWindowClick(Marker marker); }
        public interface IOnMarkerClickListener : IJavaObject { bool OnMarkerClick(Marker marker); }
        public interface IOnMapLoadedCallback : IJavaObject { void OnMapLoaded(); }
        public interface ICancelableCallback : IJavaObject { void OnCancel(); void OnFinish(); }
        public class CameraChangeEventArgs : EventArgs { public CameraChangeEventArgs(CameraPosition position) { Position = position; } public CameraPosition Position { get; } }
        public class MarkerClickEventArgs : EventArgs { public MarkerClickEventArgs(bool handled, Marker marker) { Handled = handled; Marker = marker; } public bool Handled { get; set; } public Marker Marker { get; } }
        public class InfoWindowClickEventArgs : EventArgs { public InfoWindowClickEventArgs(Marker marker) { Marker = marker; } public Marker Marker { get; } }
        public class MapClickEventArgs : EventArgs { public MapClickEventArgs(LatLng point) { Point = point; } public LatLng Point { get; } }
    }

    public class MapView : FrameLayout
    {
        GoogleMap _map;
        public MapView(Context context) : base(context) { }
        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MapView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public MapView(Context context, GoogleMapOptions options) : base(context) { }
        protected MapView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// The callback runs synchronously before GetMapAsync returns, and later calls reuse the
        /// same map; the real MapView calls back later on the main thread.
        /// </summary>
        public void GetMapAsync(IOnMapReadyCallback callback) => callback.OnMapReady(_map ??= new GoogleMap(this));
        public void OnCreate(Bundle savedInstanceState) { }
        public void OnStart() { }
        public void OnResume() { }
        public void OnPause() { }
        public void OnStop() { }
        public void OnDestroy() { }
        public void OnLowMemory() { }
        public void OnSaveInstanceState(Bundle outState) { }
    }

    public class GoogleMapOptions : Java.Lang.Object { }
    public class MapFragment : Android.App.Fragment { }
    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        GoogleMap _map;
        public void GetMapAsync(IOnMapReadyCallback callback) => callback.OnMapReady(_map ??= new GoogleMap(null));
    }
}

namespace Android.Gms.Analytics
{
    /// <summary>Google Analytics: hits are kept in memory on their tracker (nothing is sent anywhere).</summary>
    public class GoogleAnalytics : Java.Lang.Object
    {
        static GoogleAnalytics _instance;
        public static GoogleAnalytics GetInstance(Context context) => _instance ??= new GoogleAnalytics();
        public int LocalDispatchPeriod { get; private set; } = 1800;
        public void SetLocalDispatchPeriod(int dispatchPeriodInSeconds) => LocalDispatchPeriod = dispatchPeriodInSeconds;
        public Tracker NewTracker(string trackingId) => new Tracker(trackingId);
    }

    public class Tracker : Java.Lang.Object
    {
        readonly Dictionary<string, string> _fields = new Dictionary<string, string>();
        public Tracker(string trackingId) { TrackingId = trackingId; }
        public string TrackingId { get; }
        public List<IDictionary<string, string>> Sent { get; } = new List<IDictionary<string, string>>();
        public void Set(string key, string value) => _fields[key] = value;
        public string Get(string key) => _fields.TryGetValue(key, out var v) ? v : null;
        public void SetScreenName(string screenName) => _fields["&cd"] = screenName;
        public void Send(IDictionary<string, string> @params)
        {
            var hit = new Dictionary<string, string>(_fields);
            foreach (var kv in @params) hit[kv.Key] = kv.Value;
            // Each hit is stored in Sent and never dispatched, whereas the real Tracker queues
            // hits for dispatch to Google Analytics.
            lock (Sent) Sent.Add(hit);
        }
    }
}

namespace Android.Gms.Analytics.HitBuilders
{
    public class HitBuilder : Java.Lang.Object
    {
        protected readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
        public void Set(string paramName, string paramValue) => Fields[paramName] = paramValue;
        public IDictionary<string, string> Build() => new Dictionary<string, string>(Fields);
    }
    public class EventBuilder : HitBuilder
    {
        public EventBuilder() { Fields["&t"] = "event"; }
        public EventBuilder(string category, string action) : this() { SetCategory(category); SetAction(action); }
        public EventBuilder SetCategory(string category) { Fields["&ec"] = category; return this; }
        public EventBuilder SetAction(string action) { Fields["&ea"] = action; return this; }
        public EventBuilder SetLabel(string label) { Fields["&el"] = label; return this; }
        public EventBuilder SetValue(long value) { Fields["&ev"] = value.ToString(); return this; }
    }
    public class ScreenViewBuilder : HitBuilder
    {
        public ScreenViewBuilder() { Fields["&t"] = "screenview"; }
    }
}
