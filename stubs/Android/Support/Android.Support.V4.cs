// Stand-in for the Android Support Library v4 (Xamarin.Android.Support.v4: Android.Support.V4.App, .Content,
// .View, .Widget, .Graphics.Drawable, .Hardware.Fingerprint, .OS, .Util, .Provider): fragments run their
// lifecycle through a plain FragmentManager that keeps them in their containers and back stack; compat helpers
// hand on to the framework stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;
    public class Fragment : Java.Lang.Object, View.IOnCreateContextMenuListener
    {
        FragmentManager _childManager;
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentActivity Activity => Host;
        internal FragmentActivity Host { get; set; }
        public Context Context => Host;
        public FragmentActivity RequireActivity() => Host ?? throw new Java.Lang.IllegalStateException("Fragment not attached to an activity.");
        /// <summary>
        /// Without a host this stub falls back to the application context's resources, unlike the
        /// support library, which throws IllegalStateException when the fragment is not attached.
        /// </summary>
        public Resources Resources => (Host ?? Android.App.Application.Context).Resources;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public bool RetainInstance { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public Fragment ParentFragment { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => _childManager ??= new FragmentManager(() => Host, this);
        public Fragment TargetFragment { get; private set; }
        public int TargetRequestCode { get; private set; }
        public bool IsAdded => Host != null && !IsRemoving;
        public bool IsDetached { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsResumed { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible;
        public virtual bool UserVisibleHint { get; set; } = true;
        public bool HasOptionsMenu { get; private set; }
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Java.Lang.ICharSequence GetText(int resId) => Resources.GetText(resId);
        public LayoutInflater LayoutInflater => LayoutInflater.From(Host);
        /// <summary>
        /// With no host this stub does nothing, unlike the support library, which throws
        /// IllegalStateException for a fragment not attached to an activity.
        /// </summary>
        public void StartActivity(Intent intent) => Host?.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Host?.StartActivityForResult(intent, requestCode);
        /// <summary>
        /// The stub answers at once from the device's granted set and calls
        /// OnRequestPermissionsResult before returning, unlike Android, which shows a system prompt
        /// and delivers the result later.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => HostDevice.GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
            foreach (var p in permissions) if (!HostDevice.GrantedPermissions.Contains(p)) HostDevice.RefusedPermissions.Add(p);
            OnRequestPermissionsResult(requestCode, permissions, results);
        }
        public bool ShouldShowRequestPermissionRationale(string permission) => HostDevice.RefusedPermissions.Contains(permission) && !HostDevice.GrantedPermissions.Contains(permission);
        public virtual Android.Transitions.Transition EnterTransition { get; set; }
        public virtual Android.Transitions.Transition SharedElementEnterTransition { get; set; }

        public virtual void OnAttach(Context context) { }
        [Obsolete] public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState) => LayoutInflater.From(Host);
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnLowMemory() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual Android.Views.Animations.Animation OnCreateAnimation(int transit, bool enter, int nextAnim) => null;
        public virtual void OnAttachFragment(Fragment childFragment) { }

        internal void PerformAttach(FragmentActivity host, FragmentManager manager, Fragment parent)
        {
            Host = host; FragmentManager = manager; ParentFragment = parent; IsRemoving = false; IsDetached = false;
            OnAttach((Context)host);
            parent?.OnAttachFragment(this);
        }
        internal void PerformCreateAndView(ViewGroup container, Bundle saved)
        {
            OnCreate(saved);
            var view = OnCreateView(OnGetLayoutInflater(saved), container, saved);
            View = view;
            if (view != null)
            {
                if (container != null && view.Parent == null) container.AddView(view);
                OnViewCreated(view, saved);
            }
            OnActivityCreated(saved);
            OnViewStateRestored(saved);
        }
        internal void PerformStartResume() { OnStart(); OnResume(); IsResumed = true; _childManager?.DispatchResume(); }
        internal void PerformPause() { _childManager?.DispatchPause(); if (IsResumed) { OnPause(); OnStop(); } IsResumed = false; }
        internal void PerformDestroy()
        {
            PerformPause();
            _childManager?.DispatchDestroy();
            if (View != null)
            {
                OnDestroyView();
                (View.Parent as ViewGroup)?.RemoveView(View);
                View = null;
            }
            OnDestroy();
            OnDetach();
            Host = null;
        }
        public static Fragment Instantiate(Context context, string fname) => Instantiate(context, fname, null);
        public static Fragment Instantiate(Context context, string fname, Bundle args)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fname, false)).FirstOrDefault(t => t != null);
            if (type == null) throw new InstantiationException("Unable to instantiate fragment " + fname);
            var f = (Fragment)Activator.CreateInstance(type);
            f.Arguments = args;
            return f;
        }
        public class InstantiationException : Java.Lang.RuntimeException { public InstantiationException(string message) : base(message) { } }
        public class SavedState : Java.Lang.Object { }
    }

    public interface IContextMenu : IMenu { }
    public interface IContextMenuContextMenuInfo : IJavaObject { }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager _fm;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentManager SupportFragmentManager => _fm ??= new FragmentManager(() => this, null);
        // as Android does: the fragments resume in OnPostResume, after the activity's own OnResume
        protected override void OnPostResume() { base.OnPostResume(); SupportFragmentManager.DispatchResume(); }
        protected override void OnPause() { SupportFragmentManager.DispatchPause(); base.OnPause(); }
        protected override void OnDestroy() { SupportFragmentManager.DispatchDestroy(); base.OnDestroy(); }
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }
        public virtual void OnAttachFragment(Fragment fragment) { }
    }

    /// <summary>Keeps the fragments of one host: their containers, tags, visibility and the back stack.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly Func<FragmentActivity> _host;
        readonly Fragment _parent;
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
        internal FragmentManager(Func<FragmentActivity> host, Fragment parent) { _host = host; _parent = parent; }
        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;
        public bool IsDestroyed { get; private set; }
        public event EventHandler BackStackChanged;
        readonly List<IOnBackStackChangedListener> _listeners = new List<IOnBackStackChangedListener>();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag) ?? _added.Select(f => f.ChildFragmentManager.FindFragmentByTag(tag)).FirstOrDefault(f => f != null && false);
        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);
        public const int PopBackStackInclusive = 1;
        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0) return false;
            var record = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            record.Reverse();
            NotifyBackStack();
            return true;
        }
        public bool PopBackStackImmediate(string name, int flags)
        {
            if (name == null) { if (_backStack.Count == 0) return false; while (_backStack.Count > 0 && (flags & PopBackStackInclusive) != 0) PopBackStackImmediate(); if ((flags & PopBackStackInclusive) == 0) PopBackStackImmediate(); return true; }
            int index = _backStack.FindLastIndex(r => r.Name == name);
            if (index < 0) return false;
            int keep = (flags & PopBackStackInclusive) != 0 ? index : index + 1;
            while (_backStack.Count > keep) PopBackStackImmediate();
            return true;
        }
        void NotifyBackStack() { foreach (var l in _listeners.ToArray()) l.OnBackStackChanged(); BackStackChanged?.Invoke(this, EventArgs.Empty); }

        internal void Add(Fragment f, int containerId, string tag)
        {
            var host = _host();
            f.Id = containerId; f.Tag = tag;
            var container = Container(f);
            _added.Add(f);
            f.PerformAttach(host, this, _parent);
            host?.OnAttachFragment(f);
            f.PerformCreateAndView(container, null);
            if (host != null && !host.IsFinishing) f.PerformStartResume();
        }
        internal void Remove(Fragment f)
        {
            if (!_added.Remove(f)) return;
            f.IsRemoving = true;
            f.PerformDestroy();
        }
        internal void SetHidden(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
        }
        internal void Detach(Fragment f) { if (f.View != null) { f.OnDestroyView(); (f.View.Parent as ViewGroup)?.RemoveView(f.View); f.View = null; } f.IsDetached = true; }
        internal void Attach(Fragment f)
        {
            if (!f.IsDetached) return;
            var container = Container(f);
            f.IsDetached = false;
            f.View = f.OnCreateView(LayoutInflater.From(_host()), container, null);
            if (f.View != null) { if (container != null) container.AddView(f.View); f.OnViewCreated(f.View, null); }
        }
        /// <summary>
        /// The view group of the fragment's container id, looked up as Android does: in the activity's view or, for a child
        /// manager, in the parent fragment's view; a container id neither holds is refused (IllegalArgumentException).
        /// </summary>
        ViewGroup Container(Fragment f)
        {
            if (f.Id == 0) return null;
            var view = _parent != null ? _parent.View?.FindViewById(f.Id) : _host()?.FindViewById(f.Id);
            if (view != null) return view as ViewGroup;
            var name = Android.Content.Res.AppResources.NameOf(f.Id, out var kind);
            throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.Id.ToString("x") + " ("
                + (name == null ? "unknown" : HostDevice.PackageName + ":" + kind + "/" + name) + ") for fragment "
                + f.GetType().Name + "{" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(f).ToString("x") + " id=0x" + f.Id.ToString("x")
                + (f.Tag == null ? "" : " " + f.Tag) + "}");
        }
        internal IEnumerable<Fragment> InContainer(int containerId) => _added.Where(x => x.Id == containerId).ToList();
        internal void PushBackStack(BackStackRecord record) { _backStack.Add(record); NotifyBackStack(); }
        readonly Queue<Action> _pending = new Queue<Action>();
        bool _executing;
        internal void Execute(Action transaction)
        {
            _pending.Enqueue(transaction);
            if (_executing) return;
            _executing = true;
            try { while (_pending.Count > 0) _pending.Dequeue()(); }
            finally { _executing = false; _pending.Clear(); }
        }
        internal void DispatchResume() { foreach (var f in _added.ToArray()) if (!f.IsResumed && f.Host != null) f.PerformStartResume(); }
        internal void DispatchPause() { foreach (var f in _added.ToArray()) f.PerformPause(); }
        internal void DispatchDestroy() { foreach (var f in _added.ToArray()) f.PerformDestroy(); _added.Clear(); IsDestroyed = true; }

        public interface IOnBackStackChangedListener : IJavaObject { void OnBackStackChanged(); }
        public interface IBackStackEntry : IJavaObject { string Name { get; } int Id { get; } }

        internal class BackStackRecord : Java.Lang.Object, IBackStackEntry
        {
            public string Name { get; set; }
            public int Id { get; set; }
            public readonly List<Action> Undo = new List<Action>();
            public void Reverse() { for (int i = Undo.Count - 1; i >= 0; i--) Undo[i](); }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _fm;
        readonly List<Action<FragmentManager.BackStackRecord>> _ops = new List<Action<FragmentManager.BackStackRecord>>();
        string _backStackName;
        bool _addToBackStack, _committed;
        internal FragmentTransaction(FragmentManager fm) { _fm = fm; }
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _ops.Add(r => { _fm.Add(fragment, containerViewId, tag); r.Undo.Add(() => _fm.Remove(fragment)); });
            return this;
        }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            _ops.Add(r =>
            {
                var old = _fm.InContainer(containerViewId).ToList();
                foreach (var o in old) _fm.Remove(o);
                _fm.Add(fragment, containerViewId, tag);
                r.Undo.Add(() =>
                {
                    _fm.Remove(fragment);
                    // On pop the stub builds fresh instances of the replaced fragments' types,
                    // copying only Arguments and tag, unlike Android, which restores the same
                    // fragment objects with their state.
                    foreach (var o in old) { var again = (Fragment)Activator.CreateInstance(o.GetType()); again.Arguments = o.Arguments; _fm.Add(again, containerViewId, o.Tag); }
                });
            });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment)
        {
            _ops.Add(r => { var id = fragment.Id; var tag = fragment.Tag; _fm.Remove(fragment); r.Undo.Add(() => _fm.Add(fragment, id, tag)); });
            return this;
        }
        public FragmentTransaction Show(Fragment fragment) { _ops.Add(r => { _fm.SetHidden(fragment, false); r.Undo.Add(() => _fm.SetHidden(fragment, true)); }); return this; }
        public FragmentTransaction Hide(Fragment fragment) { _ops.Add(r => { _fm.SetHidden(fragment, true); r.Undo.Add(() => _fm.SetHidden(fragment, false)); }); return this; }
        public FragmentTransaction Detach(Fragment fragment) { _ops.Add(r => { _fm.Detach(fragment); r.Undo.Add(() => _fm.Attach(fragment)); }); return this; }
        public FragmentTransaction Attach(Fragment fragment) { _ops.Add(r => { _fm.Attach(fragment); r.Undo.Add(() => _fm.Detach(fragment)); }); return this; }
        public FragmentTransaction AddToBackStack(string name) { _addToBackStack = true; _backStackName = name; return this; }
        readonly List<Java.Lang.IRunnable> _onCommit = new List<Java.Lang.IRunnable>();
        /// <summary>Runs once the transaction's operations have been carried out.</summary>
        public FragmentTransaction RunOnCommit(Java.Lang.IRunnable runnable) { _onCommit.Add(runnable); return this; }
        /// <summary>
        /// The animation ids are ignored in this stub; Android plays them when the transaction runs
        /// and again when it is popped.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public bool IsEmpty => _ops.Count == 0;
        /// <summary>Carries the operations out at once or, when committed while its manager carries out another
        /// transaction (from a fragment's lifecycle call), right after that one, as Android's queue does.</summary>
        public int Commit()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            var record = new FragmentManager.BackStackRecord { Name = _backStackName, Id = _fm.BackStackEntryCount };
            _fm.Execute(() =>
            {
                foreach (var op in _ops) op(record);
                if (_addToBackStack) _fm.PushBackStack(record);
                foreach (var runnable in _onCommit) runnable.Run();
            });
            return _addToBackStack ? record.Id : -1;
        }
        public int CommitAllowingStateLoss() => Commit();
        public void CommitNowAllowingStateLoss() => Commit();
        public const int TransitFragmentOpen = 4097;
        public const int TransitFragmentClose = 8194;
        public const int TransitFragmentFade = 4099;
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.App.Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public int Theme { get; private set; }
        /// <summary>
        /// The style argument is ignored here; the support library also uses it to choose the
        /// dialog's title, frame and input handling.
        /// </summary>
        public void SetStyle(int style, int theme) => Theme = theme;
        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity, Theme);
        /// <summary>As on Android, the dialog is made after OnCreate and before OnCreateView, and shown in OnStart.</summary>
        public override LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState)
        {
            Dialog = OnCreateDialog(savedInstanceState);
            if (Dialog != null)
            {
                Dialog.SetCancelable(Cancelable);
                Dialog.CancelEvent += (s, e) => OnCancel(Dialog);
                Dialog.DismissEvent += (s, e) => OnDismiss(Dialog);
            }
            return base.OnGetLayoutInflater(savedInstanceState);
        }
        public override void OnStart() { base.OnStart(); Dialog?.Show(); }
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        /// <summary>
        /// Always returns 0 in this stub, unlike the support library, which returns the back stack
        /// id that Commit gives.
        /// </summary>
        public int Show(FragmentTransaction transaction, string tag) { transaction.Add(this, tag).Commit(); return 0; }
        public virtual void Dismiss() { if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss(); else FragmentManager?.BeginTransaction().Remove(this).Commit(); }
        public virtual void DismissAllowingStateLoss() => Dismiss();
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { if (IsAdded && !IsRemoving) FragmentManager?.BeginTransaction().Remove(this).Commit(); }
    }

    public class ListFragment : Fragment { }

    public static class ActivityCompat
    {
        public static void FinishAffinity(Android.App.Activity activity) => activity.FinishAffinity();
        public static void FinishAfterTransition(Android.App.Activity activity) => activity.FinishAfterTransition();
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
        public static void InvalidateOptionsMenu(Android.App.Activity activity) => activity.InvalidateOptionsMenu();
        /// <summary>
        /// The options bundle is dropped here; the library passes it on to the activity.
        /// </summary>
        public static void StartActivity(Android.App.Activity activity, Intent intent, Bundle options) => activity.StartActivity(intent);
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    public class ActivityOptionsCompat : Java.Lang.Object
    {
    }

    /// <summary>
    /// Commits one transaction per page and keeps no saved state, unlike the support library, which
    /// batches the page changes into one commit in FinishUpdate and saves each removed fragment's
    /// state.
    /// </summary>
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager _fm;
        protected FragmentStatePagerAdapter(FragmentManager fm) { _fm = fm; }
        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) { }
        public abstract Fragment GetItem(int position);
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var f = GetItem(position);
            _fm?.BeginTransaction().Add(container.Id, f).Commit();
            return f;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (@object is Fragment f) _fm?.BeginTransaction().Remove(f).Commit();
        }
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => (@object as Fragment)?.View == view;
    }

    /// <summary>
    /// Inherits removal of pages that leave the window, unlike the support library's
    /// FragmentPagerAdapter, which detaches them, keeps them in the manager and tags them by
    /// GetItemId.
    /// </summary>
    public abstract class FragmentPagerAdapter : FragmentStatePagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) : base(fm) { }
        public virtual long GetItemId(int position) => position;
    }

    public static class NotificationCompat { }
    public class TaskStackBuilder : Java.Lang.Object { }
}


namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Color GetColor(Context context, int id) => new Color(context.Resources.GetColor(id));
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent);
    }

    public class FileProvider : Java.Lang.Object
    {
    }

    public class LocalBroadcastManager : Java.Lang.Object
    {
        /// <summary>
        /// Every call returns a new manager here, whereas the support library hands back one shared
        /// instance per application.
        /// </summary>
        public static LocalBroadcastManager GetInstance(Context context) => new LocalBroadcastManager();
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        /// <summary>
        /// The font id is ignored and the default typeface returned, unlike the library, which
        /// loads the font resource.
        /// </summary>
        public static Typeface GetFont(Context context, int id) => Typeface.Default;
        /// <summary>
        /// The theme is ignored in these stub lookups, unlike the library, which resolves themed
        /// attributes through it.
        /// </summary>
        public static Drawable GetDrawable(Resources res, int id, Resources.Theme theme) => res.GetDrawable(id);
        public static int GetColor(Resources res, int id, Resources.Theme theme) => res.GetColor(id);
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) => drawable?.SetTint(tint);
        public static void SetTintList(Android.Graphics.Drawables.Drawable drawable, ColorStateList tint) => drawable?.SetTintList(tint);
        public static void SetTintMode(Android.Graphics.Drawables.Drawable drawable, PorterDuff.Mode tintMode) => drawable?.SetTintMode(tintMode);
    }

    public abstract class RoundedBitmapDrawable : Android.Graphics.Drawables.Drawable
    {
        protected RoundedBitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public Paint Paint { get; } = new Paint();
        public float CornerRadius { get; set; }
        public bool AntiAlias { get => Paint.AntiAlias; set => Paint.AntiAlias = value; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        /// <summary>
        /// Draws nothing and CornerRadius has no effect in this stub; the library draws the bitmap
        /// with rounded corners.
        /// </summary>
        public override void Draw(Canvas canvas) { }
    }

    public static class RoundedBitmapDrawableFactory
    {
        class Rounded : RoundedBitmapDrawable { public Rounded(Bitmap b) : base(b) { } }
        public static RoundedBitmapDrawable Create(Resources res, Bitmap src) => new Rounded(src);
        public static RoundedBitmapDrawable Create(Resources res, System.IO.Stream @is) => new Rounded(BitmapFactory.DecodeStream(@is));
    }
}

namespace Android.Support.V4.OS
{
    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }
        public event EventHandler CancelEvent;
        public void Cancel() { if (!IsCanceled) { IsCanceled = true; CancelEvent?.Invoke(this, EventArgs.Empty); } }
        public void SetOnCancelListener(IOnCancelListener listener) => CancelEvent += (s, e) => listener.OnCancel();
        public interface IOnCancelListener : IJavaObject { void OnCancel(); }
    }
}

namespace Android.Support.V4.Hardware.Fingerprint
{
    /// <summary>Compat fingerprint manager over the framework stand-in: the stand-in device has no sensor unless a test gives it one.</summary>
    public sealed class FingerprintManagerCompat : Java.Lang.Object
    {
        readonly Context _context;
        FingerprintManagerCompat(Context context) { _context = context; }
        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat(context);
        public bool IsHardwareDetected => Android.Hardware.Fingerprints.FingerprintManager.HardwareDetected;
        public bool HasEnrolledFingerprints => Android.Hardware.Fingerprints.FingerprintManager.EnrolledFingerprints;
        /// <summary>
        /// The flags and the handler are ignored, and a cancel or Touch calls the callback on the
        /// caller's thread; on Android the callbacks come through the handler. One pending request
        /// is kept for all instances.
        /// </summary>
        public void Authenticate(CryptoObject crypto, int flags, Android.Support.V4.OS.CancellationSignal cancel, AuthenticationCallback callback, Handler handler)
        {
            if (!IsHardwareDetected) { callback.OnAuthenticationError(1, new Java.Lang.String("Fingerprint hardware not available")); return; }
            PendingCallback = callback; PendingCrypto = crypto;
            cancel?.SetOnCancelListener(new CancelListener(() => { PendingCallback = null; callback.OnAuthenticationError(5, new Java.Lang.String("Fingerprint operation canceled")); }));
        }
        /// <summary>On a stand-in device given a sensor, a test can touch it: the pending authentication succeeds or fails.</summary>
        public static void Touch(bool recognised)
        {
            var cb = PendingCallback; var crypto = PendingCrypto;
            if (cb == null) return;
            if (recognised)
            {
                PendingCallback = null;
                if (crypto?.Cipher != null) Android.Security.Keystore.KeyAuthorization.Authorize(crypto.Cipher);
                cb.OnAuthenticationSucceeded(new AuthenticationResult(crypto));
            }
            else cb.OnAuthenticationFailed();
        }
        static AuthenticationCallback PendingCallback;
        static CryptoObject PendingCrypto;
        class CancelListener : Java.Lang.Object, Android.Support.V4.OS.CancellationSignal.IOnCancelListener { readonly Action _a; public CancelListener(Action a) { _a = a; } public void OnCancel() => _a(); }

        public class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }
        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString) { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }
        public sealed class AuthenticationResult : Java.Lang.Object
        {
            public AuthenticationResult(CryptoObject crypto) { CryptoObject = crypto; }
            public CryptoObject CryptoObject { get; }
        }
    }
}

namespace Android.Support.V4.View
{
    public static class ViewCompat
    {
        public const int ScrollAxisNone = 0;
        public const int ScrollAxisHorizontal = 1;
        public const int ScrollAxisVertical = 2;
        public const int ImportantForAccessibilityYes = 1;
        public const int ImportantForAccessibilityNo = 2;
        public static void SetTransitionName(Android.Views.View view, string transitionName) => view.TransitionName = transitionName;
        public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;
        public static bool IsLaidOut(Android.Views.View view) => view.IsLaidOut;
        public static int GenerateViewId() => Android.Views.View.GenerateViewId();
        /// <summary>
        /// Invalidates through a plain post here rather than on the next animation frame as the
        /// library does.
        /// </summary>
        public static void PostInvalidateOnAnimation(Android.Views.View view) => view.PostInvalidate();
        public static ViewPropertyAnimatorCompat Animate(Android.Views.View view) => new ViewPropertyAnimatorCompat(view.Animate());
        public static bool CanScrollVertically(Android.Views.View view, int direction) => view.CanScrollVertically(direction);
        public static void SetLayerType(Android.Views.View view, LayerType layerType, Paint paint) => view.SetLayerType(layerType, paint);
    }

    public class ViewPropertyAnimatorCompat : Java.Lang.Object
    {
        readonly ViewPropertyAnimator _a;
        internal ViewPropertyAnimatorCompat(ViewPropertyAnimator a) { _a = a; }
        public ViewPropertyAnimatorCompat Alpha(float value) { _a.Alpha(value); return this; }
        public ViewPropertyAnimatorCompat TranslationX(float value) { _a.TranslationX(value); return this; }
        public ViewPropertyAnimatorCompat TranslationY(float value) { _a.TranslationY(value); return this; }
        public ViewPropertyAnimatorCompat SetDuration(long value) { _a.SetDuration(value); return this; }
        public ViewPropertyAnimatorCompat SetInterpolator(Android.Views.Animations.IInterpolator value) { _a.SetInterpolator(value); return this; }
        public ViewPropertyAnimatorCompat WithEndAction(Action action) { _a.WithEndAction(action); return this; }
        public void Start() => _a.Start();
        public void Cancel() => _a.Cancel();
    }

    public class AccessibilityDelegateCompat : Java.Lang.Object
    {
        public virtual void OnInitializeAccessibilityNodeInfo(Android.Views.View host, Android.Support.V4.View.Accessibility.AccessibilityNodeInfoCompat info) { }
    }

    public static class GravityCompat { public const int Start = 8388611; public const int End = 8388613; }
    public static class MotionEventCompat { public static MotionEventActions GetActionMasked(MotionEvent e) => e.ActionMasked; }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;
        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual float GetPageWidth(int position) => 1f;
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual IParcelable SaveState() => null;
        public virtual void RestoreState(IParcelable state, Java.Lang.ClassLoader loader) { }
        public event EventHandler DataSetChanged;
        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public static class PagerAdapterExtensions
    {
    }

    /// <summary>A pager that keeps its current page and asks its adapter for the pages around it.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter _adapter;
        int _current;
        readonly Dictionary<int, Java.Lang.Object> _items = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                foreach (var kv in _items) _adapter?.DestroyItem(this, kv.Key, kv.Value);
                _items.Clear();
                _adapter = value;
                _current = 0;
                if (_adapter != null) { _adapter.DataSetChanged += (s, e) => Populate(); Populate(); }
                AdapterChange?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler AdapterChange;
        public int OffscreenPageLimit { get; set; } = 1;
        public int PageMargin { get; set; }
        public virtual int CurrentItem { get => _current; set => SetCurrentItem(value, true); }
        /// <summary>
        /// smoothScroll is ignored, and PageScrolled and PageScrollStateChanged are never raised in
        /// this stub, unlike Android, which animates the scroll and reports its progress.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(_adapter.Count - 1, item));
            bool changed = item != _current;
            _current = item;
            Populate();
            if (changed)
            {
                foreach (var l in _listeners.ToArray()) l.OnPageSelected(item);
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }
        void Populate()
        {
            if (_adapter == null) return;
            _adapter.StartUpdate(this);
            int count = _adapter.Count;
            int from = Math.Max(0, _current - OffscreenPageLimit), to = Math.Min(count - 1, _current + OffscreenPageLimit);
            foreach (var key in _items.Keys.ToList())
                if (key < from || key > to || key >= count) { _adapter.DestroyItem(this, key, _items[key]); _items.Remove(key); }
            for (int i = from; i <= to; i++) if (!_items.ContainsKey(i)) _items[i] = _adapter.InstantiateItem(this, i);
            if (_items.TryGetValue(_current, out var primary)) _adapter.SetPrimaryItem(this, _current, primary);
            _adapter.FinishUpdate(this);
        }
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageScrollStateChanged(int state);
            void OnPageSelected(int position);
        }
        public interface IPageTransformer : IJavaObject { void TransformPage(Android.Views.View page, float position); }
        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageScrollStateChanged(int state) { }
            public virtual void OnPageSelected(int position) { }
        }
        public class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }
        public class PageScrolledEventArgs : EventArgs { public int Position { get; set; } public float PositionOffset { get; set; } public int PositionOffsetPixels { get; set; } }
        public class PageScrollStateChangedEventArgs : EventArgs { public int State { get; set; } }
        public new class LayoutParams : ViewGroup.LayoutParams { public LayoutParams() : base(MatchParent, MatchParent) { } }
    }

    public interface INestedScrollingParent : IJavaObject { }
    public interface INestedScrollingChild : IJavaObject { }
}

namespace Android.Support.V4.View.Accessibility
{
    public class AccessibilityNodeInfoCompat : Java.Lang.Object { public string ClassName { get; set; } public string ContentDescription { get; set; } }
}

namespace Android.Support.V4.View.Animation
{
    /// <summary>
    /// This curve and the two below are simple polynomials, unlike the library's interpolators,
    /// which follow cubic Bézier curves through lookup tables.
    /// </summary>
    public class FastOutSlowInInterpolator : Android.Views.Animations.BaseInterpolator { public override float GetInterpolation(float t) => 1 - (1 - t) * (1 - t) * (1 - t); }
    public class FastOutLinearInInterpolator : Android.Views.Animations.BaseInterpolator { public override float GetInterpolation(float t) => t * t; }
    public class LinearOutSlowInInterpolator : Android.Views.Animations.BaseInterpolator { public override float GetInterpolation(float t) => 1 - (1 - t) * (1 - t); }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;
    public static class TextViewCompat
    {
        public static void SetTextAppearance(TextView textView, int resId) => textView.SetTextAppearance(resId);
        public static void SetCompoundDrawablesRelativeWithIntrinsicBounds(TextView textView, Drawable start, Drawable top, Drawable end, Drawable bottom) => textView.SetCompoundDrawablesRelativeWithIntrinsicBounds(start, top, end, bottom);
        public static Drawable[] GetCompoundDrawablesRelative(TextView textView) => textView.GetCompoundDrawablesRelative();
        public const int AutoSizeTextTypeNone = 0;
        public const int AutoSizeTextTypeUniform = 1;
    }

    public static class ImageViewCompat
    {
    }

    public static class CompoundButtonCompat
    {
    }

    /// <summary>A pull-to-refresh layout: Refreshing is kept, and a pull (Pull()) raises Refresh.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        bool _refreshing;
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool Refreshing { get => _refreshing; set => _refreshing = value; }
        public event EventHandler Refresh;
        IOnRefreshListener _listener;
        /// <summary>
        /// Colours are ignored in this stub; the library applies them to the progress spinner.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds) { }
        public void Pull()
        {
            if (!Enabled || _refreshing) return;
            _refreshing = true;
            _listener?.OnRefresh();
            Refresh?.Invoke(this, EventArgs.Empty);
        }
        public interface IOnRefreshListener : IJavaObject { void OnRefresh(); }
    }

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<ScrollChangeEventArgs> ScrollChange2;
    }

    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ContentLoadingProgressBar : ProgressBar
    {
        public ContentLoadingProgressBar(Context context) : base(context) { }
        public ContentLoadingProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Shows and hides at once in this stub, unlike the library, which delays showing and keeps
        /// the bar up for a minimum time.
        /// </summary>
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class Space : Android.Views.View { public Space(Context context) : base(context) { } public Space(Context context, IAttributeSet attrs) : base(context, attrs) { } }

    public abstract class ExploreByTouchHelper : Android.Support.V4.View.AccessibilityDelegateCompat
    {
        protected ExploreByTouchHelper(Android.Views.View host) { }
    }
}

namespace Android.Support.V4.Util
{
    public class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second) { First = first; Second = second; }
        public Java.Lang.Object First { get; }
        public Java.Lang.Object Second { get; }
        public static Pair Create(Java.Lang.Object a, Java.Lang.Object b) => new Pair(a, b);
    }
    public static class ObjectsCompat
    {
        public static bool Equals(Java.Lang.Object a, Java.Lang.Object b) => object.Equals(a, b);
        /// <summary>
        /// Starts from 17, so its values differ from Java's Objects.hash, which starts from 1 with
        /// the same factor 31.
        /// </summary>
        public static int Hash(params Java.Lang.Object[] values) => values.Aggregate(17, (h, v) => h * 31 + (v?.GetHashCode() ?? 0));
    }
}

namespace Android.Support.V4.Provider
{
    public class FontRequest : Java.Lang.Object { public FontRequest(string providerAuthority, string providerPackage, string query, int certificates) { } }
    public static class FontsContractCompat { }
}

namespace Java.Lang
{
    public class UnsupportedOperationException : RuntimeException { public UnsupportedOperationException() { } public UnsupportedOperationException(string message) : base(message) { } }
    public class ClassLoader : Object { }
}
