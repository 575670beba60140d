// Stand-in for Xamarin.Android's Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android.dll):
// Context and its wrappers, Intent (keeps action, data, extras, component), in-memory shared preferences,
// Resources answering from plain values a test or the host may set.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768, MultiProcess = 4 }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string VibratorService = "vibrator";
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string PowerService = "power";
        public const string WindowService = "window";
        public const string FingerprintService = "fingerprint";
        public const string KeyguardService = "keyguard";
        public const string AccessibilityService = "accessibility";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ClipboardService = "clipboard";
        public const string TelephonyService = "phone";
        public const string ActivityService = "activity";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public abstract Context ApplicationContext { get; }
        public abstract Resources Resources { get; }
        public abstract string PackageName { get; }
        public abstract PackageManager PackageManager { get; }
        public abstract Java.Lang.Object GetSystemService(string name);
        /// <summary>The system service of the given class (the stand-in knows the fingerprint, connectivity, input, location and power services).</summary>
        public Java.Lang.Object GetSystemService(Java.Lang.Class serviceClass)
        {
            var t = serviceClass.Type;
            // Only these six service classes are mapped to a service name here; any other class,
            // such as Vibrator, gives null, while Android maps every system service class to its
            // service.
            if (t == typeof(Android.Hardware.Fingerprints.FingerprintManager)) return GetSystemService(FingerprintService);
            if (t == typeof(Android.Net.ConnectivityManager)) return GetSystemService(ConnectivityService);
            if (t == typeof(Android.Views.InputMethods.InputMethodManager)) return GetSystemService(InputMethodService);
            if (t == typeof(Android.Locations.LocationManager)) return GetSystemService(LocationService);
            if (t == typeof(PowerManager)) return GetSystemService(PowerService);
            if (t == typeof(Android.App.KeyguardManager)) return GetSystemService(KeyguardService);
            return null;
        }
        public abstract ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);
        public abstract void StartActivity(Intent intent);
        public abstract Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);
        public abstract void UnregisterReceiver(BroadcastReceiver receiver);
        public abstract void SendBroadcast(Intent intent);
        public abstract Java.IO.File FilesDir { get; }
        public abstract Java.IO.File CacheDir { get; }
        public virtual Resources.Theme Theme => Resources.NewTheme();
        public virtual ContentResolver ContentResolver => new ContentResolver();
        public virtual Android.Content.PM.ApplicationInfo ApplicationInfo => new Android.Content.PM.ApplicationInfo { PackageName = PackageName };
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Java.Lang.ICharSequence GetText(int resId) => Resources.GetText(resId);
        /// <summary>
        /// Ignores the attributes and the theme and returns an empty TypedArray, so every styled
        /// read gives the caller's default; Android resolves the requested attributes against the
        /// theme.
        /// </summary>
        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(Resources);
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(Resources);
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(Resources);
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(Resources);
        /// <summary>
        /// Answers from HostDevice.GrantedPermissions, which starts empty, so a permission is
        /// denied until the host or a test adds it.
        /// </summary>
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => HostDevice.GrantedPermissions.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
        public virtual void StartService(Intent intent) { }
        /// <summary>
        /// Does nothing; Android deletes the named private file and reports whether it did.
        /// </summary>
        public virtual void DeleteFile(string name) { }
    }

    /// <summary>
    /// The stand-in device: what the host answers for permissions, services and screen facts. Tests and the example
    /// may change these values.
    /// </summary>
    public static class HostDevice
    {
        public static readonly HashSet<string> GrantedPermissions = new HashSet<string>();
        /// <summary>Permissions the user refused when asked: as on a phone, the app is then told to show a rationale.</summary>
        public static readonly HashSet<string> RefusedPermissions = new HashSet<string>();
        public static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();
        public static readonly List<Intent> StartedActivities = new List<Intent>();
        /// <summary>Every dialog shown (Dialog.Show), in order.</summary>
        public static readonly List<Android.App.Dialog> ShownDialogs = new List<Android.App.Dialog>();

        /// <summary>A fresh device: its stored data (shared preferences, the Android key store) is gone, no permission is
        /// granted, the system services (location, fingerprint, ...) start anew and it has no fingerprint sensor.</summary>
        public static void Wipe()
        {
            ContextWrapper.WipePreferences();
            Java.Security.KeyStore.Wipe();
            GrantedPermissions.Clear();
            RefusedPermissions.Clear();
            lock (SystemServices) SystemServices.Clear();
            Android.Hardware.Fingerprints.FingerprintManager.HardwareDetected = Android.Hardware.Fingerprints.FingerprintManager.EnrolledFingerprints = false;
        }
        public static string PackageName { get; set; } = "selvavan.droid";
        public static string VersionName { get; set; } = "1.0";
        public static int VersionCode { get; set; } = 1;
    }

    public class ContextWrapper : Context
    {
        Context _base;
        public ContextWrapper(Context @base) { _base = @base; }
        protected ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        protected virtual void AttachBaseContext(Context @base) { _base = @base; }
        static readonly Dictionary<string, ISharedPreferences> _prefs = new Dictionary<string, ISharedPreferences>();
        internal static void WipePreferences() { lock (_prefs) _prefs.Clear(); }
        internal static void DropReceivers() { lock (_allReceivers) _allReceivers.Clear(); }
        static readonly Resources _resources = new Resources();
        public override Context ApplicationContext => _base?.ApplicationContext ?? Android.App.Application.Context ?? this;
        public override Resources Resources => _base?.Resources ?? _resources;
        public override string PackageName => HostDevice.PackageName;
        public override PackageManager PackageManager => PackageManager.Instance;
        /// <summary>
        /// Services are cached in HostDevice.SystemServices, which is shared by every context, so
        /// every context gets the same instance until Wipe. The layout inflater is the exception:
        /// it is built fresh for each call.
        /// </summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            lock (HostDevice.SystemServices)
            {
                if (HostDevice.SystemServices.TryGetValue(name, out var service)) return service;
                Java.Lang.Object created = null;
                switch (name)
                {
                    case InputMethodService: created = new Android.Views.InputMethods.InputMethodManager(); break;
                    case ConnectivityService: created = new Android.Net.ConnectivityManager(); break;
                    case PowerService: created = new PowerManager(); break;
                    case VibratorService: created = new Vibrator(); break;
                    case LocationService: created = new Android.Locations.LocationManager(); break;
                    case AccessibilityService: created = new Android.Views.Accessibility.AccessibilityManager(); break;
                    case LayoutInflaterService: created = new Android.Views.LayoutInflater(this); break;
                    case FingerprintService: created = new Android.Hardware.Fingerprints.FingerprintManager(); break;
                    case KeyguardService: created = new Android.App.KeyguardManager(); break;
                    case WindowService: created = new Android.Views.WindowManager(); break;
                }
                if (created != null && name != LayoutInflaterService) HostDevice.SystemServices[name] = created;
                return created;
            }
        }
        /// <summary>
        /// The mode is ignored and nothing is written to disk. Each name maps to one in-memory
        /// store shared by all contexts and cleared only by HostDevice.Wipe.
        /// </summary>
        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (_prefs)
            {
                if (!_prefs.TryGetValue(name ?? "", out var p)) _prefs[name ?? ""] = p = new MemorySharedPreferences();
                return p;
            }
        }
        /// <summary>
        /// Only records the intent. It never throws ActivityNotFoundException and never checks for
        /// NewTask from a non-activity context, as Android may.
        /// </summary>
        public override void StartActivity(Intent intent) { lock (HostDevice.StartedActivities) HostDevice.StartedActivities.Add(intent); }
        readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _allReceivers = new List<(BroadcastReceiver, IntentFilter)>();
        /// <summary>
        /// Registrations are static and shared by every wrapper. The result is always null; Android
        /// returns the current sticky intent that matches the filter.
        /// </summary>
        public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { lock (_allReceivers) _allReceivers.Add((receiver, filter)); return null; }
        public override void UnregisterReceiver(BroadcastReceiver receiver) { lock (_allReceivers) _allReceivers.RemoveAll(r => r.receiver == receiver); }
        /// <summary>
        /// Delivery is synchronous, on the calling thread, to a snapshot of the receivers. Only the
        /// filter's actions are compared, and Priority is not used; Android delivers asynchronously
        /// on the main thread and also matches categories and data.
        /// </summary>
        public override void SendBroadcast(Intent intent)
        {
            List<(BroadcastReceiver receiver, IntentFilter filter)> targets;
            lock (_allReceivers) targets = new List<(BroadcastReceiver, IntentFilter)>(_allReceivers);
            foreach (var t in targets) if (t.filter == null || t.filter.HasAction(intent.Action)) t.receiver.OnReceive(this, intent);
        }
        /// <summary>
        /// Only a path under the system temp folder is built; the directory is not created here.
        /// </summary>
        public override Java.IO.File FilesDir => new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), HostDevice.PackageName, "files"));
        public override Java.IO.File CacheDir => new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), HostDevice.PackageName, "cache"));
    }

    public class ContentResolver : Java.Lang.Object { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
        public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
        public const string ActionUserPresent = "android.intent.action.USER_PRESENT";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Bundle _extras = new Bundle();
        readonly HashSet<string> _categories = new HashSet<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Context packageContext, Java.Lang.Class cls) { Component = new ComponentName(packageContext, cls.Type); }
        /// <summary>
        /// Type, Package and categories are not copied, unlike Android's copy constructor.
        /// </summary>
        public Intent(Intent o) { Action = o.Action; Data = o.Data; Flags = o.Flags; Component = o.Component; _extras.PutAll(o._extras); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public Bundle Extras => _extras;
        public ICollection<string> Categories => _categories;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }
        public string Package { get; set; }
        public bool HasCategory(string category) => _categories.Contains(category);
        public Intent PutExtra(string name, string value) { _extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { _extras.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, int value) { _extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { _extras.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { _extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { _extras.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { _extras.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { _extras.PutParcelable(name, value); return this; }
        public Intent PutExtras(Bundle extras) { _extras.PutAll(extras); return this; }
        public string GetStringExtra(string name) => _extras.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => _extras.GetInt(name, defaultValue);
        /// <summary>
        /// The target's action string, not the target intent itself, is stored under the chooser's
        /// intent extra; Android stores the whole intent.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent("android.intent.action.CHOOSER").PutExtra("android.intent.extra.INTENT", target.Action).PutExtra(ExtraTitle, title);
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000,
        ForwardResult = 0x02000000, PreviousIsTop = 0x01000000, ExcludeFromRecents = 0x00800000, BroughtToFront = 0x00400000,
        ResetTaskIfNeeded = 0x00200000, LaunchedFromHistory = 0x00100000, ClearWhenTaskReset = 0x00080000, NoUserAction = 0x00040000,
        ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ClearTask = 0x00008000, TaskOnHome = 0x00004000
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, string cls) { PackageName = pkg?.PackageName; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) { PackageName = pkg?.PackageName; ClassName = cls.FullName; Type = cls; }
        public ComponentName(Context pkg, Java.Lang.Class cls) : this(pkg, cls.Type) { }
        public string PackageName { get; }
        public string ClassName { get; }
        public Type Type { get; }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> _actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { _actions.Add(action); }
        public void AddAction(string action) => _actions.Add(action);
        public bool HasAction(string action) => _actions.Contains(action);
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which); }
    public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
    }

    /// <summary>SharedPreferences kept in memory for the life of the process.</summary>
    public class MemorySharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public IDictionary<string, object> All { get { lock (_values) return new Dictionary<string, object>(_values); } }
        public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        /// <summary>
        /// A stored value of another type gives the default here; Android throws
        /// ClassCastException.
        /// </summary>
        T Get<T>(string key, T def) { lock (_values) return _values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Get(key, defValues);

        class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly MemorySharedPreferences _owner;
            readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            readonly HashSet<string> _removed = new HashSet<string>();
            bool _clear;
            public Editor(MemorySharedPreferences owner) { _owner = owner; }
            /// <summary>
            /// Writes synchronously, like Commit; Android writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();
            public ISharedPreferencesEditor Clear() { _clear = true; return this; }
            public bool Commit()
            {
                lock (_owner._values)
                {
                    if (_clear) _owner._values.Clear();
                    foreach (var k in _removed) _owner._values.Remove(k);
                    foreach (var kv in _changes) _owner._values[kv.Key] = kv.Value;
                }
                _changes.Clear(); _removed.Clear(); _clear = false;
                return true;
            }
            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null) { _removed.Add(key); _changes.Remove(key); }
                else { _changes[key] = value; _removed.Remove(key); }
                return this;
            }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values == null ? null : new List<string>(values));
            public ISharedPreferencesEditor Remove(string key) { _removed.Add(key); _changes.Remove(key); return this; }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6,
        SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10, UserLandscape = 11, UserPortrait = 12,
        FullUser = 13, Locked = 14
    }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128,
        ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192,
        FontScale = 1073741824
    }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128, Signatures = 64, Permissions = 4096, MatchDefaultOnly = 65536 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public Android.OS.Bundle MetaData { get; set; } = new Android.OS.Bundle();
    }

    public class ResolveInfo : Java.Lang.Object { }

    public class PackageManager : Java.Lang.Object
    {
        public static readonly PackageManager Instance = new PackageManager();
        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureFingerprint = "android.hardware.fingerprint";
        public const string FeatureTelephony = "android.hardware.telephony";
        public static readonly HashSet<string> Features = new HashSet<string> { FeatureCamera };
        /// <summary>
        /// Answers for any package name with the host's version and never throws
        /// NameNotFoundException.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName, VersionName = HostDevice.VersionName, VersionCode = HostDevice.VersionCode };
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        /// <summary>
        /// Always returns one entry, so every intent looks resolvable.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags) => new List<ResolveInfo> { new ResolveInfo() };
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => QueryIntentActivities(intent, (int)flags);
        public class NameNotFoundException : Java.Lang.Exception { }
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public float FontScale { get; set; } = 1f;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    /// <summary>
    /// Resources answer from values kept here: those of the app's Resources/values files (read by AppResources) and
    /// any a test sets. A value found nowhere gives the type's plain default (false, 0, the resource name for strings).
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public static readonly Dictionary<int, object> Values = new Dictionary<int, object>();
        public static readonly Dictionary<int, string> Names = new Dictionary<int, string>();
        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        T Get<T>(int id, T def) { AppResources.EnsureLoaded(); lock (Values) return Values.TryGetValue(id, out var v) && v is T t ? t : def; }
        public bool GetBoolean(int id) => Get(id, false);
        public int GetInteger(int id) => Get(id, 0);
        /// <summary>
        /// An unknown id gives opaque black; Android throws Resources.NotFoundException.
        /// </summary>
        public int GetColor(int id) => Get(id, unchecked((int)0xFF000000));
        public int GetColor(int id, Theme theme) => GetColor(id);
        /// <summary>
        /// The stored number is always treated as dp and scaled by density; Android converts
        /// according to the unit declared with the value.
        /// </summary>
        public float GetDimension(int id) => Get(id, 0f) * DisplayMetrics.Density;
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        /// <summary>
        /// An unknown id gives the registered name, or an empty string, instead of Android's
        /// Resources.NotFoundException.
        /// </summary>
        public string GetString(int id)
        {
            var s = Get<string>(id, null);
            if (s != null) return s;
            lock (Names) return Names.TryGetValue(id, out var n) ? n : string.Empty;
        }
        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            var format = GetString(id);
            // Uses .NET composite formatting ({0}), not Java's %s placeholders. A malformed format
            // returns the raw string instead of throwing.
            try { return string.Format(format, formatArgs); } catch (FormatException) { return format; }
        }
        public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
        public string[] GetStringArray(int id) => Get(id, new string[0]);
        /// <summary>
        /// Always a transparent ColorDrawable that carries the id; no image is loaded.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent) { ResourceId = id };
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(new Android.Graphics.Color(GetColor(id)));
        public string GetResourceEntryName(int id) { lock (Names) return Names.TryGetValue(id, out var n) ? n : id.ToString(); }
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defType and defPackage are ignored: the first entry with a matching name wins,
            // whatever its type.
            lock (Names) foreach (var kv in Names) if (kv.Value == name) return kv.Key;
            return 0;
        }
        public Theme NewTheme() => new Theme(this);

        public class Theme : Java.Lang.Object
        {
            readonly Resources _res;
            public Theme(Resources res) { _res = res; }
            public Resources Resources => _res;
            /// <summary>
            /// Like Context.ObtainStyledAttributes, this gives an empty TypedArray with no theme
            /// lookup.
            /// </summary>
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(_res);
            public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(_res);
        }
    }

    /// <summary>A styled-attributes lookup that has no attributes: every read gives its default.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly Resources _res;
        public TypedArray(Resources res) { _res = res; }
        public Resources Resources => _res;
        public int Length() => 0;
        public bool HasValue(int index) => false;
        public bool GetBoolean(int index, bool defValue) => defValue;
        public int GetInt(int index, int defValue) => defValue;
        public int GetInteger(int index, int defValue) => defValue;
        public float GetFloat(int index, float defValue) => defValue;
        public int GetColor(int index, int defValue) => defValue;
        public float GetDimension(int index, float defValue) => defValue;
        public int GetDimensionPixelSize(int index, int defValue) => defValue;
        public int GetResourceId(int index, int defValue) => defValue;
        public string GetString(int index) => null;
        public Java.Lang.ICharSequence GetText(int index) => null;
        public Android.Graphics.Drawables.Drawable GetDrawable(int index) => null;
        public ColorStateList GetColorStateList(int index) => null;
        /// <summary>
        /// Does nothing; Android returns the array to a pool and forbids using it afterwards.
        /// </summary>
        public void Recycle() { }
    }

    public class ColorStateList : Java.Lang.Object
    {
        readonly int[][] _states;
        readonly int[] _colors;
        public ColorStateList(int[][] states, int[] colors) { _states = states; _colors = colors; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
        public int DefaultColor => _colors.Length > 0 ? _colors[_colors.Length - 1] : 0;
        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (int i = 0; i < _states.Length; i++)
            {
                bool match = true;
                foreach (var s in _states[i])
                {
                    bool want = s > 0, has = Array.IndexOf(stateSet ?? new int[0], Math.Abs(s)) >= 0;
                    if (want != has) { match = false; break; }
                }
                if (match) return _colors[i];
            }
            return defaultColor;
        }
        public bool IsStateful => _states.Length > 1;
    }
}
