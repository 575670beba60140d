// Stand-in for Xamarin.Android's Android.App (Mono.Android.dll): Application, Activity (its lifecycle driven through
// ActivityHost, since no Android runtime calls it here), the manifest attributes, dialogs and a few system managers.
// Values are kept and events raised; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public bool ExcludeFromRecents { get; set; }
        public bool HardwareAccelerated { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool HardwareAccelerated { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServiceAttribute : Attribute { public string Name { get; set; } public bool Exported { get; set; } public bool Enabled { get; set; } }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute { public MetaDataAttribute(string name) { Name = name; } public string Name { get; } public string Value { get; set; } public string Resource { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class UsesPermissionAttribute : Attribute { public UsesPermissionAttribute(string name) { Name = name; } public string Name { get; } }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class UsesFeatureAttribute : Attribute { public UsesFeatureAttribute(string name) { Name = name; } public string Name { get; } public bool Required { get; set; } }

    public interface IActivityLifecycleCallbacks : IJavaObject
    {
        void OnActivityCreated(Activity activity, Bundle savedInstanceState);
        void OnActivityDestroyed(Activity activity);
        void OnActivityPaused(Activity activity);
        void OnActivityResumed(Activity activity);
        void OnActivitySaveInstanceState(Activity activity, Bundle outState);
        void OnActivityStarted(Activity activity);
        void OnActivityStopped(Activity activity);
    }

    public interface IComponentCallbacks2 : IJavaObject { void OnTrimMemory(TrimMemory level); }

    public class Application : ContextWrapper, IComponentCallbacks2
    {
        static Application _current;
        readonly List<IActivityLifecycleCallbacks> _lifecycle = new List<IActivityLifecycleCallbacks>();

        public Application() : base(null) { _current = _current ?? this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _current = this; }

        /// <summary>The application context of the process (the last application object the host created).</summary>
        public static Context Context
        {
            // With no application created yet, this getter makes a bare Application on the spot;
            // in Xamarin.Android the process's application object exists before any code asks for
            // its context.
            get { if (_current == null) _current = new Application(); return _current; }
        }
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory(TrimMemory level) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] targets;
            lock (_lifecycle) targets = _lifecycle.ToArray();
            foreach (var t in targets) call(t);
        }
        internal static Application Current => _current;
    }

    public class Activity : ContextThemeWrapper
    {
        Window _window;
        MenuInflater _menuInflater;
        Intent _intent;
        string _title;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override Context ApplicationContext => Application ?? Android.App.Application.Context;
        public Application Application => Android.App.Application.Current ?? (Application)Android.App.Application.Context;
        public virtual Intent Intent { get => _intent ??= new Intent(); set => _intent = value; }
        public Window Window => _window ??= new Window(this);
        public IWindowManager WindowManager { get; } = new Android.Views.WindowManager();
        public virtual MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual string Title { get => _title; set { _title = value; OnTitleChanged(value == null ? null : new Java.Lang.String(value), Android.Graphics.Color.Black); } }
        public Java.Lang.ICharSequence TitleFormatted { get => _title == null ? null : new Java.Lang.String(_title); set => Title = value?.ToString(); }
        public void SetTitle(int titleId) => Title = GetString(titleId);
        protected virtual void OnTitleChanged(Java.Lang.ICharSequence title, Android.Graphics.Color color) { }
        public virtual ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; private set; }
        public virtual bool IsTaskRoot { get; internal set; } = true;
        public View CurrentFocus => Window.CurrentFocus;
        public ActionBar ActionBar { get; } = new ActionBar();
        public FragmentManager FragmentManager { get; } = new FragmentManager();
        public ComponentName ComponentName => new ComponentName(this, GetType());
        public Activity Parent => null;
        public virtual Android.Transitions.Transition EnterTransition { get; set; }

        // lifecycle (called by ActivityHost)
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnUserLeaveHint() { }
        public virtual void OnUserInteraction() { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level) { }
        public virtual void OnContentChanged() { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnSupportNavigateUp() => false;
        /// <summary>
        /// Up navigation here is just the back action, so it finishes the activity; Android instead
        /// navigates to the parent activity declared for it and returns false when there is none.
        /// </summary>
        public virtual bool OnNavigateUp() { OnBackPressed(); return true; }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool DispatchTouchEvent(MotionEvent ev) { OnUserInteraction(); return Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev); }
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            OnUserInteraction();
            if (Window.DecorView.DispatchKeyEvent(e)) return true;
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }
        public virtual void OnActionModeStarted(ActionMode mode) { }

        internal void PerformCreate(Bundle b) { OnCreate(b); Application?.Dispatch(c => c.OnActivityCreated(this, b)); OnPostCreate(b); }
        internal void PerformStart() { OnStart(); Application?.Dispatch(c => c.OnActivityStarted(this)); }
        internal void PerformResume() { OnResume(); Application?.Dispatch(c => c.OnActivityResumed(this)); OnPostResume(); }
        internal void PerformPause() { OnPause(); Application?.Dispatch(c => c.OnActivityPaused(this)); }
        internal void PerformStop() { OnStop(); Application?.Dispatch(c => c.OnActivityStopped(this)); }
        internal void PerformDestroy() { OnDestroy(); IsDestroyed = true; Application?.Dispatch(c => c.OnActivityDestroyed(this)); }
        internal void PerformSaveInstanceState(Bundle b) { OnSaveInstanceState(b); Application?.Dispatch(c => c.OnActivitySaveInstanceState(this, b)); }
        internal void PerformNewIntent(Intent i) => OnNewIntent(i);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        // content
        public View ContentView { get; private set; }
        public int ContentLayoutResource { get; private set; }
        public virtual void SetContentView(int layoutResID) { ContentLayoutResource = layoutResID; SetContentView(LayoutInflater.Inflate(layoutResID, null)); }
        public virtual void SetContentView(View view)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            ContentView = view;
            // A view with no id is given android:id/content itself here, whereas on Android that
            // id belongs to the frame holding the content view, not to the view passed in.
            if (view != null) { view.Id = view.Id == View.NoId ? Android.Resource.Id.Content : view.Id; decor.AddView(view); }
            OnContentChanged();
        }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; SetContentView(view); }
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        public virtual void InvalidateOptionsMenu() { }
        public virtual void SetResult([GeneratedEnum] Result resultCode) { ResultCode = resultCode; }
        public virtual void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() { IsFinishing = true; ActivityHost.Finished(this); }
        public virtual void FinishAffinity() { ActivityHost.FinishAffinity(this); }
        public virtual void FinishAfterTransition() => Finish();
        public virtual void FinishAndRemoveTask() => Finish();
        /// <summary>
        /// Returns true and moves nothing, whereas Android sends the task behind others.
        /// </summary>
        public virtual bool MoveTaskToBack(bool nonRoot) => true;
        /// <summary>
        /// Does nothing in this stub; Android destroys the activity and creates a new instance of
        /// it.
        /// </summary>
        public virtual void Recreate() { }
        /// <summary>
        /// Unlike Android, the request code travels as an extra on the intent, and no result comes
        /// back by itself: OnActivityResult runs only when ActivityHost.ActivityResult is called.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode) { intent.PutExtra("selvavan.standin.requestCode", requestCode); StartActivity(intent); }
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void OverridePendingTransition(int enterAnim, int exitAnim) { }
        /// <summary>
        /// Runs the action at once on the calling thread; Android runs it at once only on the UI
        /// thread and otherwise posts it to that thread's queue.
        /// </summary>
        public void RunOnUiThread(Action action) => action();
        public void RunOnUiThread(Java.Lang.IRunnable action) => action.Run();
        public virtual void RequestPermissions(string[] permissions, int requestCode) => ActivityHost.RequestPermissions(this, permissions, requestCode);
        public virtual bool ShouldShowRequestPermissionRationale(string permission) => HostDevice.RefusedPermissions.Contains(permission) && !HostDevice.GrantedPermissions.Contains(permission);
        public virtual void SetTheme(Resources.Theme theme) { }
        public virtual bool IsInMultiWindowMode => false;
        public virtual void ReportFullyDrawn() { }
        public virtual void StartPostponedEnterTransition() { }
        public virtual void PostponeEnterTransition() { }
    }

    /// <summary>
    /// The stand-in for Android's activity manager: it runs an activity's lifecycle, keeps the task's activities
    /// and answers permission requests from HostDevice.
    /// </summary>
    public static class ActivityHost
    {
        static readonly List<Activity> _activities = new List<Activity>();
        public static IReadOnlyList<Activity> Activities { get { lock (_activities) return _activities.ToArray(); } }
        public static event Action<Activity> ActivityFinished;

        /// <summary>Creates the process's application object (through its Java-handle constructor, as Android does) and runs its OnCreate.</summary>
        public static T CreateApplication<T>() where T : Application
        {
            var handleCtor = typeof(T).GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) });
            var app = handleCtor != null
                ? (T)handleCtor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                : (T)Activator.CreateInstance(typeof(T));
            app.OnCreate();
            return app;
        }

        /// <summary>The app's process ends (as when Android kills it): its activities, started intents, shown dialogs and
        /// receivers are dropped without lifecycle calls. The device's stored data stays (see HostDevice.Wipe).</summary>
        public static void EndProcess()
        {
            lock (_activities) _activities.Clear();
            lock (HostDevice.StartedActivities) HostDevice.StartedActivities.Clear();
            lock (HostDevice.ShownDialogs) HostDevice.ShownDialogs.Clear();
            ContextWrapper.DropReceivers();
        }

        public static T Launch<T>(Intent intent = null, Bundle savedInstanceState = null) where T : Activity, new()
        {
            var activity = new T();
            Start(activity, intent, savedInstanceState);
            return activity;
        }

        public static void Start(Activity activity, Intent intent = null, Bundle savedInstanceState = null)
        {
            if (intent != null) activity.Intent = intent;
            Activity below;
            // The activity found here is only paused when another starts over it, never stopped;
            // Android also calls OnStop on it once the new activity fully covers it.
            lock (_activities) below = _activities.FindLast(o => !o.IsFinishing);
            // as on a phone: the activity in front is paused when another comes over it
            below?.PerformPause();
            lock (_activities) { activity.IsTaskRoot = _activities.Count == 0; _activities.Add(activity); }
            activity.PerformCreate(savedInstanceState);
            if (activity.IsFinishing) return;
            activity.PerformStart();
            activity.PerformResume();
        }

        /// <summary>
        /// Creates and starts the activity an intent names (its component's type, or the class whose [Activity(Name)],
        /// [Register] or Java name — lowercased namespace plus type name — is the component's class name).
        /// </summary>
        public static Activity StartFromIntent(Intent intent, Bundle savedInstanceState = null)
        {
            var type = ResolveActivityType(intent?.Component) ?? throw new ActivityNotFoundException("No Activity found to handle " + intent);
            var activity = (Activity)Activator.CreateInstance(type);
            Start(activity, intent, savedInstanceState);
            return activity;
        }

        public static Type ResolveActivityType(ComponentName component)
        {
            if (component == null) return null;
            if (component.Type != null) return component.Type;
            var name = component.ClassName;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic) continue;
                Type[] types;
                try { types = assembly.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (var t in types)
                {
                    if (!typeof(Activity).IsAssignableFrom(t) || t.IsAbstract) continue;
                    var activityName = (Attribute.GetCustomAttribute(t, typeof(ActivityAttribute)) as ActivityAttribute)?.Name;
                    var registerName = (Attribute.GetCustomAttribute(t, typeof(RegisterAttribute)) as RegisterAttribute)?.Name;
                    var javaName = (t.Namespace ?? "").ToLowerInvariant() + (t.Namespace == null ? "" : ".") + t.Name;
                    if (name == activityName || name == registerName || name == javaName || name == t.FullName) return t;
                }
            }
            return null;
        }

        public static void Pause(Activity a) => a.PerformPause();
        public static void Resume(Activity a) => a.PerformResume();
        public static void Stop(Activity a) => a.PerformStop();
        public static void NewIntent(Activity a, Intent i) => a.PerformNewIntent(i);
        public static void ActivityResult(Activity a, int requestCode, Result resultCode, Intent data) => a.PerformActivityResult(requestCode, resultCode, data);
        public static void SaveInstanceState(Activity a, Bundle b) => a.PerformSaveInstanceState(b);

        public static void Destroy(Activity a)
        {
            lock (_activities) _activities.Remove(a);
            if (!a.IsDestroyed) a.PerformDestroy();
        }

        /// <summary>
        /// Runs synchronously inside Finish, so OnPause, OnStop and OnDestroy happen before Finish
        /// returns. This holds even for an activity that finishes inside its own OnCreate. Android
        /// runs them later and destroys an activity finished in OnCreate without pausing or
        /// stopping it.
        /// </summary>
        internal static void Finished(Activity a)
        {
            bool known;
            lock (_activities) known = _activities.Contains(a);
            ActivityFinished?.Invoke(a);
            if (known) { a.PerformPause(); a.PerformStop(); Destroy(a); }
            // as on a phone: the activity below the one finished comes back to the front
            Activity top;
            lock (_activities) top = _activities.FindLast(o => !o.IsFinishing);
            if (known && top != null && !top.IsDestroyed) top.PerformResume();
        }

        // as on a phone: the whole task is finished at once, so no activity in it comes back to the front meanwhile
        internal static void FinishAffinity(Activity a)
        {
            var task = Activities.Where(o => !o.IsFinishing).Append(a).Distinct().ToList();
            foreach (var o in task) o.IsFinishing = true;
            foreach (var o in task) o.Finish();
        }

        /// <summary>
        /// Answers at once from HostDevice's granted set with no prompt, calling
        /// OnRequestPermissionsResult before RequestPermissions returns; Android shows a system
        /// prompt and delivers the result later. Each permission not granted is also recorded as
        /// refused, which feeds ShouldShowRequestPermissionRationale.
        /// </summary>
        internal static void RequestPermissions(Activity a, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            for (int i = 0; i < permissions.Length; i++) results[i] = HostDevice.GrantedPermissions.Contains(permissions[i]) ? Permission.Granted : Permission.Denied;
            foreach (var p in permissions) if (!HostDevice.GrantedPermissions.Contains(p)) HostDevice.RefusedPermissions.Add(p);
            a.OnRequestPermissionsResult(requestCode, permissions, results);
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public bool IsShowing { get; private set; } = true;
        public void Show() => IsShowing = true;
        public void Hide() => IsShowing = false;
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
    }

    public class Fragment : Java.Lang.Object { }
    public class FragmentManager : Java.Lang.Object { }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; Window = new Window(context); }
        public Dialog(Context context, int themeResId) : this(context) { }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public Window Window { get; }
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; private set; }
        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;
        /// <summary>
        /// Besides showing, the dialog is appended to HostDevice.ShownDialogs, a record Android
        /// does not keep; Dismiss leaves it there, so the list holds every dialog shown until the
        /// process ends.
        /// </summary>
        public virtual void Show() { if (IsShowing) return; IsShowing = true; lock (HostDevice.ShownDialogs) HostDevice.ShownDialogs.Add(this); ShowEvent?.Invoke(this, EventArgs.Empty); }
        public virtual void Dismiss() { if (!IsShowing) return; IsShowing = false; DismissEvent?.Invoke(this, EventArgs.Empty); }
        public virtual void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public virtual void Hide() => IsShowing = false;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public bool Cancelable { get; private set; } = true;
        public void SetCanceledOnTouchOutside(bool cancel) { }
        /// <summary>
        /// Only the layout id is stored, in the decor view's Tag; nothing is inflated, unlike
        /// Android, which inflates the layout into the dialog.
        /// </summary>
        public virtual void SetContentView(int layoutResID) => Window.DecorView.Tag = layoutResID;
        /// <summary>
        /// Ignores the view, where Android would make it the dialog's content.
        /// </summary>
        public virtual void SetContentView(View view) { }
        /// <summary>
        /// Ignores the title, where Android sets it from the string resource.
        /// </summary>
        public virtual void SetTitle(int titleId) { }
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => DismissEvent += (s, e) => listener.OnDismiss(this);
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => CancelEvent += (s, e) => listener.OnCancel(this);
        public virtual void OnBackPressed() => Cancel();

        /// <summary>Shows the dialog's message in its message view (android:id/message), as the platform dialog layout does.</summary>
        internal void ShowMessageText(string text)
        {
            var decor = (ViewGroup)Window.DecorView;
            var view = decor.FindViewById<Android.Widget.TextView>(Android.Resource.Id.Message);
            if (view == null) { view = new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Message }; decor.AddView(view); }
            view.Text = text ?? string.Empty;
        }
    }

    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
        protected AlertDialog(Context context) : base(context) { }
        internal string TitleText;
        string _message;
        internal string MessageText { get => _message; set { _message = value; ShowMessageText(value); } }
        internal readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        public void SetMessage(string message) => MessageText = message;
        public void SetTitle(string title) => TitleText = title;
        /// <summary>Stands for a tap on one of the dialog's buttons: its handler runs and the dialog closes.</summary>
        public void Click(int whichButton)
        {
            if (Buttons.TryGetValue(whichButton, out var b)) b.handler?.Invoke(this, new DialogClickEventArgs(whichButton));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            readonly AlertDialog _dialog;
            public Builder(Context context) { _context = context; _dialog = new AlertDialog(context); }
            public Builder(Context context, int themeResId) : this(context) { }
            public Context Context => _context;
            public Builder SetTitle(string title) { _dialog.TitleText = title; return this; }
            public Builder SetTitle(int titleId) { _dialog.TitleText = _context.GetString(titleId); return this; }
            public Builder SetMessage(string message) { _dialog.MessageText = message; return this; }
            public Builder SetMessage(int messageId) { _dialog.MessageText = _context.GetString(messageId); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { _dialog.MessageText = message?.ToString(); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            public Builder SetIcon(int iconId) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons[ButtonPositive] = (text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons[ButtonNegative] = (text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons[ButtonNeutral] = (text, handler); return this; }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(_context.GetString(textId), handler);
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { _dialog.SetOnDismissListener(l); return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener l) { _dialog.SetOnCancelListener(l); return this; }
            /// <summary>
            /// Hands back the one dialog this builder has been filling, so two Create calls give
            /// the same object; Android's builder makes a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => _dialog;
            public AlertDialog Show() { _dialog.Show(); return _dialog; }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            _callback = callBack;
            DatePicker = new Android.Widget.DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
        }
        public DatePickerDialog(Context context, int theme, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this(context, callBack, year, monthOfYear, dayOfMonth) { }
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : this(context, (s, e) => listener?.OnDateSet(((DatePickerDialog)s).DatePicker, e.Year, e.MonthOfYear, e.DayOfMonth), year, month, dayOfMonth) { }
        public interface IOnDateSetListener : IJavaObject { void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth); }
        readonly EventHandler<DateSetEventArgs> _callback;
        public Android.Widget.DatePicker DatePicker { get; }
        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);
        /// <summary>Stands for the user confirming the picked date.</summary>
        public void Confirm() { _callback?.Invoke(this, new DateSetEventArgs(DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)); Dismiss(); }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    public class ProgressDialog : AlertDialog { public ProgressDialog(Context context) : base(context) { } }

    public class KeyguardManager : Java.Lang.Object
    {
        /// <summary>
        /// A fixed value, true unless set, rather than the device's lock-screen state.
        /// </summary>
        public bool IsKeyguardSecure { get; set; } = true;
    }

    public class ActivityManager : Java.Lang.Object
    {
        public class RunningAppProcessInfo : Java.Lang.Object { public int Importance { get; set; } }
    }

    public class PendingIntent : Java.Lang.Object
    {
    }
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728 }

    public class Service : ContextWrapper
    {
        public Service() : base(null) { }
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
    }
}

namespace Android.App
{
    public enum TrimMemory
    {
        RunningModerate = 5, RunningLow = 10, RunningCritical = 15, UiHidden = 20, Background = 40, Moderate = 60, Complete = 80
    }
}
