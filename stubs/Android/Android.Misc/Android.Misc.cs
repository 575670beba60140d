// Stand-in for Xamarin.Android's Android.Util, Android.Animation, Android.Views.Animations,
// Android.Views.InputMethods, Android.Views.Accessibility, Android.Net, Android.Locations, Android.Hardware
// (camera and fingerprints), Android.Webkit and Android.Provider (Mono.Android.dll): values kept, events raised,
// animations end at once. The stand-in camera gives a plain JPEG picture; the stand-in device has no fingerprint
// sensor; the network is up; the location manager answers the position a test sets.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
    }

    /// <summary>Attributes given by name (a layout's attributes for one view).</summary>
    public class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<KeyValuePair<string, string>> _values = new List<KeyValuePair<string, string>>();
        public AttributeSet(IDictionary<string, string> values = null) { if (values != null) _values.AddRange(values); }
        public int AttributeCount => _values.Count;
        public string GetAttributeName(int index) => _values[index].Key;
        public string GetAttributeValue(int index) => _values[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) => _values.FirstOrDefault(v => v.Key == name).Value;
        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, attribute)?.TrimStart('@'), out var v) ? v : defaultValue;
        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) => bool.TryParse(GetAttributeValue(namespaceUri, attribute), out var v) ? v : defaultValue;
        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, attribute), out var v) ? v : defaultValue;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }
    public enum DisplayMetricsDensity { Low = 120, Medium = 160, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public float Xdpi { get; set; } = 420f;
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public int ResourceId { get; set; }
        public int Type { get; set; }
        public float GetDimension(DisplayMetrics metrics) => Data;
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Px: return value;
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
            }
            return 0;
        }
    }

    public static class Log
    {
        static int Write(string level, string tag, string msg) { System.Diagnostics.Debug.WriteLine($"{level}/{tag}: {msg}"); return 0; }
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Debug(string tag, string format, params object[] args) => Write("D", tag, string.Format(format, args));
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Info(string tag, string format, params object[] args) => Write("I", tag, string.Format(format, args));
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Warn(string tag, string format, params object[] args) => Write("W", tag, string.Format(format, args));
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write("E", tag, msg + " " + tr);
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
    }

    [Flags] public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }
    public static class Base64
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var s = Convert.ToBase64String(input);
            if ((flags & Base64Flags.UrlSafe) != 0) s = s.Replace('+', '-').Replace('/', '_');
            if ((flags & Base64Flags.NoPadding) != 0) s = s.TrimEnd('=');
            if ((flags & Base64Flags.NoWrap) == 0) s += "\n";
            return s;
        }
        public static byte[] Encode(byte[] input, Base64Flags flags) => System.Text.Encoding.ASCII.GetBytes(EncodeToString(input, flags));
        public static byte[] Decode(string str, Base64Flags flags)
        {
            var s = str.Trim().Replace("\n", "").Replace("\r", "");
            if ((flags & Base64Flags.UrlSafe) != 0) s = s.Replace('-', '+').Replace('_', '/');
            while (s.Length % 4 != 0) s += "=";
            return Convert.FromBase64String(s);
        }
        public static byte[] Decode(byte[] input, Base64Flags flags) => Decode(System.Text.Encoding.ASCII.GetString(input), flags);
    }

    public class SparseArray : Java.Lang.Object
    {
        readonly SortedDictionary<int, Java.Lang.Object> _d = new SortedDictionary<int, Java.Lang.Object>();
        public void Put(int key, Java.Lang.Object value) => _d[key] = value;
        public Java.Lang.Object Get(int key) => _d.TryGetValue(key, out var v) ? v : null;
        public void Remove(int key) => _d.Remove(key);
        public int Size() => _d.Count;
    }

    public class LruCache : Java.Lang.Object
    {
        readonly int _max;
        readonly LinkedList<KeyValuePair<Java.Lang.Object, Java.Lang.Object>> _order = new LinkedList<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>();
        public LruCache(int maxSize) { _max = maxSize; }
        public Java.Lang.Object Get(Java.Lang.Object key)
        {
            var node = _order.FirstOrDefault(n => Equals(n.Key, key));
            if (node.Key == null) return null;
            _order.Remove(node); _order.AddFirst(node); return node.Value;
        }
        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            var old = Get(key);
            if (old != null) _order.Remove(_order.First);
            _order.AddFirst(new KeyValuePair<Java.Lang.Object, Java.Lang.Object>(key, value));
            while (_order.Count > _max) _order.RemoveLast();
            return old;
        }
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject { float GetInterpolation(float input); }
    public interface ITypeEvaluator : IJavaObject { Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue); }

    /// <summary>Animators end at once: Start sets the end values and raises start and end.</summary>
    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> _listeners = new List<IAnimatorListener>();
        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        public virtual ITimeInterpolator Interpolator { get; set; }
        public virtual bool IsRunning { get; protected set; }
        public virtual bool IsStarted => IsRunning;
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;
        public event EventHandler AnimationRepeat;
        protected abstract void Apply();
        public virtual void Start()
        {
            IsRunning = true;
            foreach (var l in _listeners.ToArray()) l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Apply();
            IsRunning = false;
            foreach (var l in _listeners.ToArray()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Cancel()
        {
            if (!IsRunning) return;
            IsRunning = false;
            foreach (var l in _listeners.ToArray()) l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
        }
        public virtual void End() { }
        public virtual void SetTarget(Java.Lang.Object target) { }

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
        public virtual void OnAnimationStart(Animator animation) { }
    }

    public class ValueAnimator : Animator
    {
        protected float[] FloatValues = new float[0];
        protected int[] IntValues;
        public ValueAnimator() { }
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { FloatValues = values };
        public Java.Lang.Object AnimatedValue { get; protected set; }
        public float AnimatedFraction { get; protected set; }
        public event EventHandler<AnimatorUpdateEventArgs> Update;
        public override Animator SetDuration(long duration) { Duration = duration; return this; }
        protected override void Apply()
        {
            AnimatedFraction = 1f;
            if (IntValues != null && IntValues.Length > 0) AnimatedValue = IntValues[IntValues.Length - 1];
            else if (FloatValues.Length > 0) AnimatedValue = FloatValues[FloatValues.Length - 1];
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }
        public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }
        public class AnimatorUpdateEventArgs : EventArgs { public AnimatorUpdateEventArgs(ValueAnimator a) { Animation = a; } public ValueAnimator Animation { get; } }
    }
    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public sealed class ObjectAnimator : ValueAnimator
    {
        Java.Lang.Object _target;
        string _property;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator { _target = target, _property = propertyName, FloatValues = values };
        public string PropertyName { get => _property; set => _property = value; }
        public Java.Lang.Object Target => _target;
        public override void SetTarget(Java.Lang.Object target) => _target = target;
        public override Animator SetDuration(long duration) { Duration = duration; return this; }
        protected override void Apply()
        {
            base.Apply();
            if (_target == null || _property == null || AnimatedValue == null) return;
            var name = char.ToUpperInvariant(_property[0]) + _property.Substring(1);
            var prop = _target.GetType().GetProperty(name);
            if (prop == null || !prop.CanWrite) return;
            object value = IntValues != null ? (object)IntValues[IntValues.Length - 1] : FloatValues[FloatValues.Length - 1];
            if (prop.PropertyType == typeof(float) || prop.PropertyType == typeof(int)) prop.SetValue(_target, Convert.ChangeType(value, prop.PropertyType));
        }
    }

    public sealed class AnimatorSet : Animator
    {
        readonly List<Animator> _items = new List<Animator>();
        public void PlayTogether(params Animator[] items) => _items.AddRange(items);
        public void PlayTogether(ICollection<Animator> items) => _items.AddRange(items);
        public Builder Play(Animator anim) { _items.Add(anim); return new Builder(this); }
        public override Animator SetDuration(long duration) { Duration = duration; foreach (var a in _items) a.Duration = duration; return this; }
        protected override void Apply() { foreach (var a in _items) a.Start(); }
        public class Builder : Java.Lang.Object
        {
            readonly AnimatorSet _set;
            public Builder(AnimatorSet set) { _set = set; }
            public Builder With(Animator anim) { _set._items.Add(anim); return this; }
            public Builder Before(Animator anim) { _set._items.Add(anim); return this; }
            public Builder After(Animator anim) { _set._items.Add(anim); return this; }
            public Builder After(long delay) => this;
        }
    }

    public class LayoutTransition : Java.Lang.Object { }
    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator { public Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue) => fraction >= 1 ? endValue : startValue; }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator { }
    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator { public abstract float GetInterpolation(float input); }
    public class LinearInterpolator : BaseInterpolator { public override float GetInterpolation(float input) => input; }
    public class AccelerateInterpolator : BaseInterpolator { public AccelerateInterpolator() { } public AccelerateInterpolator(float factor) { } public override float GetInterpolation(float input) => input * input; }
    public class DecelerateInterpolator : BaseInterpolator { public DecelerateInterpolator() { } public DecelerateInterpolator(float factor) { } public override float GetInterpolation(float input) => 1 - (1 - input) * (1 - input); }
    public class AccelerateDecelerateInterpolator : BaseInterpolator { public override float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f; }
    public class OvershootInterpolator : BaseInterpolator
    {
        readonly float _tension = 2f;
        public OvershootInterpolator() { }
        public OvershootInterpolator(float tension) { _tension = tension; }
        public override float GetInterpolation(float t) { t -= 1f; return t * t * ((_tension + 1) * t + _tension) + 1f; }
    }
    public class AnticipateInterpolator : BaseInterpolator { public override float GetInterpolation(float t) => t * t * (3 * t - 2); }
    public class BounceInterpolator : BaseInterpolator { public override float GetInterpolation(float t) => t; }
    public class CycleInterpolator : BaseInterpolator
    {
        readonly float _cycles;
        public CycleInterpolator(float cycles) { _cycles = cycles; }
        public override float GetInterpolation(float input) => (float)Math.Sin(2 * _cycles * Math.PI * input);
    }

    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public IInterpolator Interpolator { get; set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;
        IAnimationListener _listener;
        public void Start()
        {
            _listener?.OnAnimationStart(this); AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            _listener?.OnAnimationEnd(this); AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }
        public void Cancel() { }
        public void Reset() { }
        public interface IAnimationListener : IJavaObject { void OnAnimationEnd(Animation animation); void OnAnimationRepeat(Animation animation); void OnAnimationStart(Animation animation); }
        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationRepeatEventArgs : EventArgs { public AnimationRepeatEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }
    public class AlphaAnimation : Animation { public AlphaAnimation(float fromAlpha, float toAlpha) { } }
    public class TranslateAnimation : Animation { public TranslateAnimation(float fromX, float toX, float fromY, float toY) { } }
    public class ScaleAnimation : Animation { public ScaleAnimation(float fromX, float toX, float fromY, float toY) { } }
    public class RotateAnimation : Animation { public RotateAnimation(float fromDegrees, float toDegrees) { } }
    public class AnimationSet : Animation { public AnimationSet(bool shareInterpolator) { } public void AddAnimation(Animation a) { } }
    public static class AnimationUtils
    {
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeMaskAction = 255 }
    [Flags] public enum ImeFlags { NoFullscreen = 33554432, NavigatePrevious = 67108864, NavigateNext = 134217728, NoExtractUi = 268435456, NoEnterAction = 1073741824 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }

    public class EditorInfo : Java.Lang.Object
    {
        public Android.Text.InputTypes InputType { get; set; }
        public ImeFlags ImeOptions { get; set; }
        public Java.Lang.ICharSequence ActionLabel { get; set; }
        public int ActionId { get; set; }
    }

    public interface IInputConnection : IJavaObject
    {
        bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition);
        bool DeleteSurroundingText(int beforeLength, int afterLength);
        bool SendKeyEvent(KeyEvent e);
    }

    public class BaseInputConnection : Java.Lang.Object, IInputConnection
    {
        readonly View _target;
        public BaseInputConnection(View targetView, bool fullEditor) { _target = targetView; }
        public virtual bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition) => true;
        public virtual bool DeleteSurroundingText(int beforeLength, int afterLength) => true;
        public virtual bool SendKeyEvent(KeyEvent e) => _target?.DispatchKeyEvent(e) ?? false;
        public virtual Android.Text.IEditable Editable => null;
    }

    public class InputConnectionWrapper : Java.Lang.Object, IInputConnection
    {
        readonly IInputConnection _target;
        public InputConnectionWrapper(IInputConnection target, bool mutable) { _target = target; }
        public virtual bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition) => _target?.CommitText(text, newCursorPosition) ?? false;
        public virtual bool DeleteSurroundingText(int beforeLength, int afterLength) => _target?.DeleteSurroundingText(beforeLength, afterLength) ?? false;
        public virtual bool SendKeyEvent(KeyEvent e) => _target?.SendKeyEvent(e) ?? false;
    }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsSoftInputShown { get; private set; }
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { var was = IsSoftInputShown; IsSoftInputShown = false; return was; }
        public bool ShowSoftInput(View view, ShowFlags flags) { IsSoftInputShown = true; return true; }
        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) { IsSoftInputShown = true; return true; }
    }
}

namespace Android.Views.Accessibility
{
    public enum EventTypes { ViewClicked = 1, ViewFocused = 8, ViewSelected = 4, WindowStateChanged = 32, Announcement = 16384, ViewAccessibilityFocused = 32768 }
    public enum Action { AccessibilityFocus = 64, ClearAccessibilityFocus = 128, Click = 16 }
    public class AccessibilityEvent : Java.Lang.Object
    {
        public EventTypes EventType { get; set; }
        public static AccessibilityEvent Obtain(EventTypes eventType) => new AccessibilityEvent { EventType = eventType };
        public static AccessibilityEvent Obtain() => new AccessibilityEvent();
        public string ClassName { get; set; }
        public string PackageName { get; set; }
        public Java.Lang.ICharSequence ContentDescriptionFormatted { get; set; }
        public IList<Java.Lang.ICharSequence> Text { get; } = new List<Java.Lang.ICharSequence>();
    }
    public class AccessibilityNodeInfo : Java.Lang.Object { public string ClassName { get; set; } }
    public class AccessibilityManager : Java.Lang.Object
    {
        public static AccessibilityManager FromContext(Context context) => (AccessibilityManager)context.GetSystemService(Context.AccessibilityService);
        public bool IsEnabled { get; set; }
        public void SendAccessibilityEvent(AccessibilityEvent e) { }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new StringUri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : ""));
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");
        public static readonly Uri Empty = new StringUri("");
        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        public abstract string SchemeSpecificPart { get; }
        public abstract string Query { get; }
        public string GetQueryParameter(string key)
        {
            foreach (var part in (Query ?? "").Split('&'))
            {
                var kv = part.Split(new[] { '=' }, 2);
                if (kv[0] == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1]) : "";
            }
            return null;
        }
        public class Builder : Java.Lang.Object
        {
            string _s;
            public Builder() { _s = ""; }
            internal Builder(string s) { _s = s; }
            public Uri Build() => new StringUri(_s);
        }
        sealed class StringUri : Uri
        {
            readonly string _s;
            public StringUri(string s) { _s = s ?? ""; }
            int SchemeEnd => _s.IndexOf(':');
            public override string Scheme => SchemeEnd > 0 ? _s.Substring(0, SchemeEnd) : null;
            public override string SchemeSpecificPart { get { var s = SchemeEnd >= 0 ? _s.Substring(SchemeEnd + 1) : _s; var h = s.IndexOf('#'); return h >= 0 ? s.Substring(0, h) : s; } }
            System.Uri Sys => System.Uri.TryCreate(_s, UriKind.Absolute, out var u) ? u : null;
            public override string Host => Sys?.Host;
            public override string Path => Sys?.AbsolutePath;
            public override string Query => Sys?.Query?.TrimStart('?');
            public override string ToString() => _s;
            public override bool Equals(object obj) => obj is Uri u && u.ToString() == _s;
            public override int GetHashCode() => _s.GetHashCode();
        }
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9 }
    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; } = true;
        public bool IsConnectedOrConnecting => IsConnected;
        public bool IsAvailable { get; set; } = true;
        public ConnectivityType Type { get; set; } = ConnectivityType.Wifi;
    }
    public class Network : Java.Lang.Object { }
    public class NetworkCapabilities : Java.Lang.Object { public bool HasCapability(NetCapability c) => true; }
    public enum NetCapability { Internet = 12, Validated = 16 }

    /// <summary>The stand-in device's network: up on Wi-Fi unless a test sets ActiveNetworkInfo otherwise.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public NetworkInfo ActiveNetworkInfo { get; set; } = new NetworkInfo();
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public float Accuracy { get; set; }
        public float Bearing { get; set; }
        public float Speed { get; set; }
        public long Time { get; set; } = Java.Lang.JavaSystem.CurrentTimeMillis();
        public bool HasAccuracy => true;
        public bool HasAltitude => false;
        public bool HasBearing => false;
        public bool HasSpeed => false;
        /// <summary>Great-circle distance in metres.</summary>
        public float DistanceTo(Location dest)
        {
            const double R = 6371008.8;
            double p1 = Latitude * Math.PI / 180, p2 = dest.Latitude * Math.PI / 180;
            double dp = p2 - p1, dl = (dest.Longitude - Longitude) * Math.PI / 180;
            double a = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            return (float)(R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }
        public static void DistanceBetween(double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
            => results[0] = new Location("") { Latitude = startLatitude, Longitude = startLongitude }.DistanceTo(new Location("") { Latitude = endLatitude, Longitude = endLongitude });
    }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }
    public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2, High = 3, Medium = 2, Low = 1 }
    public enum Power { NoRequirement = 0, Low = 1, Medium = 2, High = 3 }

    /// <summary>The stand-in device's location: the position kept in LastKnown (a test or the example sets it), given to listeners at once.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";
        public static Location LastKnown { get; set; } = new Location(GpsProvider) { Latitude = 40.7128, Longitude = -74.0060, Accuracy = 10 };
        readonly List<ILocationListener> _listeners = new List<ILocationListener>();
        public IList<string> AllProviders => new List<string> { GpsProvider, NetworkProvider, PassiveProvider };
        public string GetBestProvider(Criteria criteria, bool enabledOnly) => GpsProvider;
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (_listeners) _listeners.Add(listener);
            if (LastKnown != null) listener.OnLocationChanged(LastKnown);
        }
        public void RemoveUpdates(ILocationListener listener) { lock (_listeners) _listeners.Remove(listener); }
        public void Publish(Location location)
        {
            LastKnown = location;
            ILocationListener[] targets;
            lock (_listeners) targets = _listeners.ToArray();
            foreach (var l in targets) l.OnLocationChanged(location);
        }
    }

    public class Address : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.Hardware
{
    public enum CameraFacing { Back = 0, Front = 1 }
    [Flags] public enum ImageFormat { Jpeg = 256, Nv21 = 17 }

    /// <summary>
    /// The stand-in camera (android.hardware.Camera): one back camera whose preview gives plain NV21 frames and whose
    /// picture is a small grey JPEG.
    /// </summary>
    public class Camera : Java.Lang.Object
    {
        Parameters _parameters = new Parameters();
        IPreviewCallback _previewCallback;
        Camera() { }
        public static int NumberOfCameras => 1;
        public static Camera Open() => new Camera();
        public static Camera Open(int cameraId) => new Camera();
        public static void GetCameraInfo(int cameraId, CameraInfo cameraInfo) { cameraInfo.Facing = CameraFacing.Back; cameraInfo.Orientation = 90; }
        public bool IsPreviewing { get; private set; }
        public Parameters GetParameters() => _parameters;
        public void SetParameters(Parameters p) => _parameters = p;
        public void SetDisplayOrientation(int degrees) => DisplayOrientation = degrees;
        public int DisplayOrientation { get; private set; }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void SetPreviewCallback(IPreviewCallback cb) => _previewCallback = cb;
        public void StartPreview() => IsPreviewing = true;
        public void StopPreview() => IsPreviewing = false;
        public void Release() { IsPreviewing = false; _previewCallback = null; }
        public void Lock() { }
        public void AutoFocus(IAutoFocusCallback cb) => cb?.OnAutoFocus(true, this);
        public void CancelAutoFocus() { }
        /// <summary>Gives one preview frame (NV21, mid grey) to the preview callback, as the camera would while previewing.</summary>
        public void DeliverPreviewFrame()
        {
            var s = _parameters.PreviewSize;
            var frame = new byte[s.Width * s.Height * 3 / 2];
            for (int i = 0; i < s.Width * s.Height; i++) frame[i] = 128;
            for (int i = s.Width * s.Height; i < frame.Length; i++) frame[i] = 128;
            _previewCallback?.OnPreviewFrame(frame, this);
        }
        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg)
        {
            shutter?.OnShutter();
            raw?.OnPictureTaken(null, this);
            jpeg?.OnPictureTaken(StandInPicture.Jpeg(_parameters.PictureSize.Width, _parameters.PictureSize.Height), this);
        }

        public interface IPreviewCallback : IJavaObject { void OnPreviewFrame(byte[] data, Camera camera); }
        public interface IPictureCallback : IJavaObject { void OnPictureTaken(byte[] data, Camera camera); }
        public interface IShutterCallback : IJavaObject { void OnShutter(); }
        public interface IAutoFocusCallback : IJavaObject { void OnAutoFocus(bool success, Camera camera); }

        public class Area : Java.Lang.Object
        {
            public Area(Android.Graphics.Rect rect, int weight) { Rect = rect; Weight = weight; }
            public Android.Graphics.Rect Rect { get; set; }
            public int Weight { get; set; }
        }

        public class CameraInfo : Java.Lang.Object
        {
            public CameraFacing Facing { get; set; }
            public int Orientation { get; set; }
        }

        public class Size : Java.Lang.Object
        {
            public Size(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
            public override bool Equals(object obj) => obj is Size s && s.Width == Width && s.Height == Height;
            public override int GetHashCode() => Width * 32713 + Height;
        }

        public class Parameters : Java.Lang.Object
        {
            public const string FocusModeAuto = "auto";
            public const string FocusModeContinuousPicture = "continuous-picture";
            public const string FocusModeContinuousVideo = "continuous-video";
            public const string FocusModeFixed = "fixed";
            public const string FlashModeOff = "off";
            public const string FlashModeAuto = "auto";
            public const string FlashModeTorch = "torch";
            public string FocusMode { get; set; } = FocusModeAuto;
            public string FlashMode { get; set; } = FlashModeOff;
            public IList<string> SupportedFocusModes { get; } = new List<string> { FocusModeAuto, FocusModeContinuousPicture, FocusModeFixed };
            public IList<string> SupportedFlashModes { get; } = new List<string> { FlashModeOff, FlashModeAuto, FlashModeTorch };
            public IList<Size> SupportedPreviewSizes { get; } = new List<Size> { new Size(1920, 1080), new Size(1280, 720), new Size(640, 480) };
            public IList<Size> SupportedPictureSizes { get; } = new List<Size> { new Size(3264, 1836), new Size(1920, 1080), new Size(1280, 720), new Size(640, 480) };
            public Size PreviewSize { get; private set; } = new Size(1280, 720);
            public Size PictureSize { get; private set; } = new Size(1920, 1080);
            public void SetPreviewSize(int width, int height) => PreviewSize = new Size(width, height);
            public void SetPictureSize(int width, int height) => PictureSize = new Size(width, height);
            public Android.Graphics.ImageFormatType PreviewFormat { get; set; } = Android.Graphics.ImageFormatType.Nv21;
            public IList<Java.Lang.Integer> SupportedPreviewFormats { get; } = new List<Java.Lang.Integer> { new Java.Lang.Integer((int)Android.Graphics.ImageFormatType.Nv21), new Java.Lang.Integer((int)Android.Graphics.ImageFormatType.Yv12) };
            public IList<Area> FocusAreas { get; set; }
            public IList<Area> MeteringAreas { get; set; }
            public void SetRotation(int rotation) => Rotation = rotation;
            public int Rotation { get; private set; }
            public void Set(string key, string value) { }
        }
    }

    /// <summary>Builds the stand-in camera's picture: a valid baseline JPEG header with the asked size (grey, one colour).</summary>
    public static class StandInPicture
    {
        public static byte[] Jpeg(int width, int height)
        {
            var ms = new System.IO.MemoryStream();
            void W(params int[] b) { foreach (var x in b) ms.WriteByte((byte)x); }
            W(0xFF, 0xD8);
            W(0xFF, 0xE0, 0x00, 0x10, 'J', 'F', 'I', 'F', 0x00, 0x01, 0x01, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00);
            W(0xFF, 0xC0, 0x00, 0x0B, 0x08, (height >> 8) & 0xFF, height & 0xFF, (width >> 8) & 0xFF, width & 0xFF, 0x01, 0x01, 0x11, 0x00);
            W(0xFF, 0xD9);
            return ms.ToArray();
        }
    }
}

namespace Android.Hardware.Fingerprints
{
    /// <summary>The stand-in device's fingerprint sensor: none, and no print enrolled, unless a test gives them (HostDevice.Wipe takes them away).</summary>
    public class FingerprintManager : Java.Lang.Object
    {
        public static bool HardwareDetected { get; set; }
        public static bool EnrolledFingerprints { get; set; }
        public bool IsHardwareDetected => HardwareDetected;
        public bool HasEnrolledFingerprints => EnrolledFingerprints;
        public class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }
        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(FingerprintState errorCode, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationHelp(FingerprintState helpCode, Java.Lang.ICharSequence helpString) { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }
        public class AuthenticationResult : Java.Lang.Object
        {
            public AuthenticationResult(CryptoObject crypto) { CryptoObject = crypto; }
            public CryptoObject CryptoObject { get; }
        }
    }
    public enum FingerprintAuthenticationFlags { None = 0 }
    public enum FingerprintState { ErrorHwUnavailable = 1, ErrorUnableToProcess = 2, ErrorTimeout = 3, ErrorNoSpace = 4, ErrorCanceled = 5, ErrorLockout = 7, ErrorLockoutPermanent = 9, AcquiredGood = 0, AcquiredPartial = 1 }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        string Method { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    public class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
        public bool IsForMainFrame => true;
        public string Method => "GET";
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
    }

    public class WebResourceError : Java.Lang.Object { public int ErrorCode { get; set; } public Java.Lang.ICharSequence Description { get; set; } }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) => handler.Cancel();
    }
    public class SslErrorHandler : Java.Lang.Object { public void Cancel() { } public void Proceed() { } }

    public class WebChromeClient : Java.Lang.Object { public virtual void OnProgressChanged(WebView view, int newProgress) { } }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }
    public enum CacheModes { Default = -1, NoCache = 2, CacheElseNetwork = 1 }

    /// <summary>A web view that keeps the URLs it is asked to load (its history) and tells its client; nothing is fetched or shown.</summary>
    public class WebView : ViewGroup
    {
        readonly List<string> _history = new List<string>();
        WebViewClient _client = new WebViewClient();
        public WebView(Context context) : base(context) { }
        public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url => _history.Count > 0 ? _history[_history.Count - 1] : null;
        public string Title { get; private set; }
        public int Progress { get; private set; }
        public WebViewClient WebViewClient => _client;
        public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();
        public WebChromeClient WebChromeClient { get; private set; }
        public virtual void LoadUrl(string url)
        {
            if (_client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url))) return;
            _history.Add(url);
            _client.OnPageStarted(this, url, null);
            Progress = 100;
            WebChromeClient?.OnProgressChanged(this, 100);
            _client.OnPageFinished(this, url);
        }
        public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);
        public virtual void LoadData(string data, string mimeType, string encoding) => LoadUrl("data:" + mimeType + "," + data);
        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => LoadUrl(baseUrl ?? "about:blank");
        public bool CanGoBack() => _history.Count > 1;
        public void GoBack() { if (CanGoBack()) { _history.RemoveAt(_history.Count - 1); _client.OnPageFinished(this, Url); } }
        public void Reload() { if (Url != null) { _client.OnPageStarted(this, Url, null); _client.OnPageFinished(this, Url); } }
        public void OnPause() { }
        public void OnResume() { }
        public void Destroy() { }
    }
    public interface IValueCallback : IJavaObject { void OnReceiveValue(Java.Lang.Object value); }

    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();
        public void Flush() { }
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionSecuritySettings = "android.settings.SECURITY_SETTINGS";
        public const string ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public static class Secure
        {
            public const string AndroidId = "android_id";
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "standin-0000000000000001" : null;
        }
        public static class System
        {
            public static string GetString(ContentResolver resolver, string name) => null;
        }
    }
}
