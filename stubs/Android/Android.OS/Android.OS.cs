// Stand-in for Xamarin.Android's Android.OS (Mono.Android.dll): Bundle keeps its values, Handler/Looper run posted
// work on the thread pool (no Android main loop here), Build describes a plain modern device.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other._values) _values[kv.Key] = kv.Value; }
        public bool ContainsKey(string key) => _values.ContainsKey(key);
        public bool IsEmpty => _values.Count == 0;
        public int Size() => _values.Count;
        public void Remove(string key) => _values.Remove(key);
        public void Clear() => _values.Clear();
        /// <summary>
        /// Stored strings come back as Java.Lang.String, but every other stored value that is not a
        /// Java object gives null here, where Mono.Android returns it boxed as a Java object.
        /// </summary>
        public Java.Lang.Object Get(string key) => _values.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? (v is string s ? new Java.Lang.String(s) : null) : null;
        T GetOr<T>(string key, T defaultValue) => _values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public void PutString(string key, string value) => _values[key] = value;
        public string GetString(string key) => GetOr<string>(key, null);
        public string GetString(string key, string defaultValue) => GetOr(key, defaultValue);
        public void PutInt(string key, int value) => _values[key] = value;
        public int GetInt(string key) => GetOr(key, 0);
        public int GetInt(string key, int defaultValue) => GetOr(key, defaultValue);
        public void PutLong(string key, long value) => _values[key] = value;
        public long GetLong(string key) => GetOr(key, 0L);
        public long GetLong(string key, long defaultValue) => GetOr(key, defaultValue);
        public void PutBoolean(string key, bool value) => _values[key] = value;
        public bool GetBoolean(string key) => GetOr(key, false);
        public bool GetBoolean(string key, bool defaultValue) => GetOr(key, defaultValue);
        public void PutDouble(string key, double value) => _values[key] = value;
        public void PutFloat(string key, float value) => _values[key] = value;
        public float GetFloat(string key) => GetOr(key, 0f);
        public void PutStringArray(string key, string[] value) => _values[key] = value;
        public string[] GetStringArray(string key) => GetOr<string[]>(key, null);
        public void PutBundle(string key, Bundle value) => _values[key] = value;
        public Bundle GetBundle(string key) => GetOr<Bundle>(key, null);
        public void PutParcelable(string key, IParcelable value) => _values[key] = value;
        public void PutAll(Bundle bundle) { foreach (var kv in bundle._values) _values[kv.Key] = kv.Value; }
    }

    public enum BuildVersionCodes
    {
        Base = 1, IceCreamSandwich = 14, IceCreamSandwichMr1 = 15, JellyBean = 16, JellyBeanMr1 = 17, JellyBeanMr2 = 18,
        Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28,
        Q = 29, R = 30, S = 31
    }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "Stand-in";
        public static string Model { get; set; } = "Stand-in device";
        public static string Device { get; set; } = "standin";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
            public static string Release { get; set; } = "9";
        }
    }

    public static class SystemClock
    {
        static readonly System.Diagnostics.Stopwatch _uptime = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// Counts from the first use of SystemClock in this process, not from device boot as on
        /// Android.
        /// </summary>
        public static long UptimeMillis() => _uptime.ElapsedMilliseconds;
        public static void Sleep(long ms) => Thread.Sleep((int)ms);
    }

    public class Looper : Java.Lang.Object
    {
        static readonly Looper _main = new Looper();
        public static Looper MainLooper => _main;
        /// <summary>
        /// Does nothing here; on Android it binds a new Looper to the calling thread and throws if
        /// that thread already has one.
        /// </summary>
        public static void Prepare() { }
        public void Quit() { }
        public void QuitSafely() { }
        /// <summary>
        /// Gives the caller's thread, not the thread that runs this Looper as on Android.
        /// </summary>
        public Java.Lang.Thread Thread => Java.Lang.Thread.CurrentThread();
    }

    /// <summary>Runs posted work: at once when no delay is asked, else after the delay on the thread pool.</summary>
    public class Handler : Java.Lang.Object
    {
        readonly List<CancellationTokenSource> _pending = new List<CancellationTokenSource>();
        readonly Action<Message> _callback;
        public Handler() { Looper = Looper.MainLooper; }
        public Handler(Looper looper) { Looper = looper; }
        public Handler(Action<Message> handler) { _callback = handler; Looper = Looper.MainLooper; }
        public Handler(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Looper Looper { get; }
        public bool Post(Action action) => PostDelayed(action, 0);
        /// <summary>
        /// Not put ahead of earlier posts here: it is timed and run like Post.
        /// </summary>
        public bool PostAtFrontOfQueue(Action action) => PostDelayed(action, 0);
        public bool PostAtFrontOfQueue(Java.Lang.IRunnable r) => PostDelayed(r.Run, 0);
        public bool Post(Java.Lang.IRunnable r) => PostDelayed(r.Run, 0);
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
        public bool PostDelayed(Action action, long delayMillis)
        {
            var cts = new CancellationTokenSource();
            lock (_pending) _pending.Add(cts);
            // Like Android, an exception thrown by posted work is not caught: it ends the process.
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis)), cts.Token).ContinueWith(t =>
            {
                lock (_pending) _pending.Remove(cts);
                if (!t.IsCanceled) ThreadPool.UnsafeQueueUserWorkItem(_ => action(), null);
            }, TaskScheduler.Default);
            return true;
        }
        /// <summary>
        /// Cancels every pending post whatever the token; Android removes only those posts with
        /// that token, or all of them only when the token is null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            lock (_pending) { foreach (var c in _pending) c.Cancel(); _pending.Clear(); }
        }
        public void RemoveCallbacks(Action action) => RemoveCallbacksAndMessages(null);
        public void RemoveCallbacks(Java.Lang.IRunnable r) => RemoveCallbacksAndMessages(null);
        public bool SendMessage(Message msg) => Post(() => HandleMessage(msg));
        public virtual void HandleMessage(Message msg) => _callback?.Invoke(msg);
    }

    public class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public static Message Obtain() => new Message();
    }

    public class HandlerThread : Java.Lang.Thread
    {
        public HandlerThread(string name) { Name = name; }
        public string Name { get; }
        public Looper Looper => Looper.MainLooper;
        /// <summary>
        /// Starts no thread here, and the Looper it exposes is the shared main one.
        /// </summary>
        public override void Start() { }
        public bool Quit() => true;
        public bool QuitSafely() => true;
    }

    public class PowerManager : Java.Lang.Object
    {
        public bool IsInteractive { get; set; } = true;
    }

    /// <summary>The stand-in device's vibrator: it keeps the last pattern asked for.</summary>
    public class Vibrator : Java.Lang.Object
    {
        public long[] LastPattern { get; private set; }
        public void Vibrate(long milliseconds) => LastPattern = new[] { 0L, milliseconds };
        public void Vibrate(long[] pattern, int repeat) => LastPattern = pattern;
        public void Vibrate(VibrationEffect effect) => LastPattern = effect?.Timings;
        public void Cancel() { }
    }

    public class VibrationEffect : Java.Lang.Object
    {
        VibrationEffect(long[] timings) { Timings = timings; }
        public long[] Timings { get; }
        public const int DefaultAmplitude = -1;
        public static VibrationEffect CreateWaveform(long[] timings, int repeat) => new VibrationEffect(timings);
    }

    public static class Environment
    {
    }

    public class OperationCanceledException : Java.Lang.RuntimeException { }
}
