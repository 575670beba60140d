// Stand-in for MvvmCross 5's Android platform (MvvmCross.Droid: Platform, Views, Views.Attributes;
// MvvmCross.Platform.Droid: globals and the current top activity): the Android setup sequence that calls the app
// Setup's overrides in MvvmCross's order, the setup singleton the splash screen triggers, MvxActivity and the splash
// screen, the lifetime monitor, the view model loading from requests, and the Android view presenter that shows
// activities (through the Android stand-in's StartActivity) and fragments (through their host's FragmentManager).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Combiners;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform.Droid
{
    public interface IMvxAndroidGlobals
    {
        string ExecutableNamespace { get; }
        Assembly ExecutableAssembly { get; }
        Context ApplicationContext { get; }
    }
}

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    public interface IMvxAndroidActivityLifetimeListener
    {
        void OnCreate(Activity activity, Bundle eventArgs = null);
        void OnStart(Activity activity);
        void OnRestart(Activity activity);
        void OnResume(Activity activity);
        void OnPause(Activity activity);
        void OnStop(Activity activity);
        void OnDestroy(Activity activity);
        void OnViewNewIntent(Activity activity);
    }
}

namespace MvvmCross.Platform.Droid.Views
{
    public interface IMvxAndroidSplashScreenActivity
    {
        void InitializationComplete();
    }
}

namespace MvvmCross.Droid.Platform
{
    public interface IMvxSavedStateConverter
    {
        IMvxBundle Read(Bundle bundle);
        void Write(Bundle bundle, IMvxBundle savedState);
    }

    /// <summary>Keeps a view model's saved state in an Android bundle under "MvxSaveState".</summary>
    public class MvxSavedStateConverter : IMvxSavedStateConverter
    {
        const string ExtrasKey = "MvxSaveState";
        public IMvxBundle Read(Bundle bundle)
        {
            var text = bundle?.GetString(ExtrasKey);
            if (string.IsNullOrEmpty(text)) return null;
            var data = Mvx.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<Dictionary<string, string>>(text);
            return new MvxBundle(data);
        }
        public void Write(Bundle bundle, IMvxBundle savedState)
        {
            if (savedState?.Data == null || savedState.Data.Count == 0) return;
            bundle.PutString(ExtrasKey, Mvx.Resolve<IMvxNavigationSerializer>().Serializer.SerializeObject(savedState.Data));
        }
    }

    public class MvxDebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, string message) => Android.Util.Log.Debug(tag, level + ": " + message);
    }

    /// <summary>
    /// The Android setup: Initialize runs the primary steps (IoC, first chance, debug services, platform services,
    /// settings) and the secondary ones (plugin framework and bootstrap actions, the app's LoadPlugins and
    /// Initialize, views container, presenter and view dispatcher, view model types, view lookup, navigation
    /// serializer, then the last chance: saved-state converter and binding builder with the target factories,
    /// value converters, combiners and binding names).
    /// </summary>
    public abstract class MvxAndroidSetup : IMvxAndroidGlobals
    {
        readonly Context _applicationContext;
        MvxAndroidLifetimeMonitor _lifetimeMonitor;
        protected MvxAndroidSetup(Context applicationContext) { _applicationContext = applicationContext; }

        public Context ApplicationContext => _applicationContext;
        public virtual string ExecutableNamespace => GetType().Namespace;
        public virtual Assembly ExecutableAssembly => GetType().Assembly;
        public MvxSetupState State { get; private set; } = MvxSetupState.Uninitialized;

        public virtual void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        public virtual void InitializePrimary()
        {
            if (State != MvxSetupState.Uninitialized) throw new MvxException("Cannot start primary - as state already {0}", State);
            State = MvxSetupState.InitializingPrimary;
            InitializeIoC();
            InitializeLoggingServices();
            InitializeFirstChance();
            InitializeDebugServices();
            InitializePlatformServices();
            InitializeSettings();
            InitializeSingletonCache();
            State = MvxSetupState.InitializedPrimary;
        }

        public virtual void InitializeSecondary()
        {
            if (State != MvxSetupState.InitializedPrimary) throw new MvxException("Cannot start seconday - as state is currently {0}", State);
            State = MvxSetupState.InitializingSecondary;
            InitializeStringToTypeParser();
            var pluginManager = InitializePluginFramework();
            InitializeNavigationService();
            var app = InitializeApp(pluginManager);
            InitializeViewsContainer();
            InitializeViewDispatcher();
            InitializeViewModelTypeFinder();
            InitializeViewLookup();
            InitializeCommandCollectionBuilder();
            InitializeNavigationSerializer();
            InitializeInpcInterception();
            InitializeLastChance();
            State = MvxSetupState.Initialized;
        }

        /// <summary>
        /// Only the Android globals are registered here. MvvmCross's InitializeIoC first creates
        /// and registers the IoC provider itself.
        /// </summary>
        protected virtual void InitializeIoC()
        {
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(this);
        }
        /// <summary>Registers the log (IMvxLog) the app's services take in their constructors.</summary>
        protected virtual void InitializeLoggingServices()
        {
            if (!Mvx.CanResolve<MvvmCross.Platform.Logging.IMvxLog>())
                Mvx.RegisterSingleton<MvvmCross.Platform.Logging.IMvxLog>(new MvvmCross.Platform.Logging.MvxConsoleLog(ExecutableNamespace));
        }
        protected virtual void InitializeFirstChance() { }
        protected virtual void InitializeDebugServices()
        {
            Mvx.RegisterSingleton<IMvxTrace>(CreateDebugTrace());
        }
        protected virtual IMvxTrace CreateDebugTrace() => new MvxDebugTrace();
        protected virtual void InitializeSettings() { }
        protected virtual void InitializeSingletonCache() { }
        /// <summary>
        /// Empty in this stub, as is InitializeCommandCollectionBuilder below. MvvmCross registers
        /// an IMvxStringToTypeParser and an IMvxCommandCollectionBuilder in these steps.
        /// </summary>
        protected virtual void InitializeStringToTypeParser() { }
        protected virtual void InitializeCommandCollectionBuilder() { }
        protected virtual void InitializeInpcInterception() { }

        /// <summary>The Android platform services: lifetime monitor (also the current top activity), saved state, main-thread dispatcher.</summary>
        protected virtual void InitializePlatformServices()
        {
            _lifetimeMonitor = CreateLifetimeMonitor();
            Mvx.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(_lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(_lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxLifetime>(_lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxSavedStateConverter>(new MvxSavedStateConverter());
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxSynchronousMainThreadDispatcher());
        }
        protected virtual MvxAndroidLifetimeMonitor CreateLifetimeMonitor() => new MvxAndroidLifetimeMonitor();

        protected virtual IMvxPluginManager InitializePluginFramework()
        {
            var pluginManager = CreatePluginManager();
            Mvx.RegisterSingleton(pluginManager);
            LoadPlugins(pluginManager);
            return pluginManager;
        }
        protected virtual IMvxPluginManager CreatePluginManager() => new MvxPluginManager();
        public virtual void LoadPlugins(IMvxPluginManager pluginManager) => PerformBootstrapActions();

        /// <summary>Constructs and runs every IMvxBootstrapAction type of the app's assembly.</summary>
        protected virtual void PerformBootstrapActions()
        {
            foreach (var type in ExecutableAssembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxBootstrapAction).IsAssignableFrom(t)).OrderBy(t => t.FullName))
            {
                var action = (IMvxBootstrapAction)Activator.CreateInstance(type);
                action.Run();
            }
        }

        protected virtual void InitializeNavigationService()
        {
            if (!Mvx.CanResolve<IMvxNavigationService>())
                Mvx.LazyConstructAndRegisterSingleton<IMvxNavigationService>(() => new MvxNavigationService());
        }

        protected virtual IMvxApplication InitializeApp(IMvxPluginManager pluginManager)
        {
            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            app.LoadPlugins(pluginManager);
            app.Initialize();
            return app;
        }
        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeViewsContainer()
        {
            var container = CreateViewsContainer();
            container.ViewAssemblies = AndroidViewAssemblies.ToArray();
            Mvx.RegisterSingleton<IMvxViewsContainer>(container);
            Mvx.RegisterSingleton<IMvxViewFinder>(container);
        }
        protected virtual MvxViewsContainer CreateViewsContainer() => new MvxViewsContainer();

        protected virtual void InitializeViewDispatcher()
        {
            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            var dispatcher = new MvxAndroidViewDispatcher(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
        }
        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected virtual void InitializeViewModelTypeFinder()
        {
            var lookup = new MvxViewModelByNameLookup();
            foreach (var a in GetViewModelAssemblies()) lookup.AddAll(a);
            Mvx.RegisterSingleton<IMvxViewModelByNameLookup>(lookup);
            Mvx.RegisterSingleton<IMvxViewModelByNameRegistry>(lookup);
        }

        /// <summary>
        /// Empty in this stub. MvvmCross builds the view-model-to-view lookup from the view
        /// assemblies here and adds it to the views container.
        /// </summary>
        protected virtual void InitializeViewLookup() { }

        protected virtual void InitializeNavigationSerializer()
        {
            Mvx.RegisterSingleton<IMvxNavigationSerializer>(new MvxNavigationSerializer());
        }

        protected virtual void InitializeLastChance()
        {
            InitializeSavedStateConverter();
            InitializeBindingBuilder();
        }
        protected virtual void InitializeSavedStateConverter() { }

        protected virtual void InitializeBindingBuilder()
        {
            RegisterBindingBuilderCallbacks();
            var builder = CreateBindingBuilder();
            builder.DoRegistration();
        }
        protected virtual MvvmCross.Binding.Droid.MvxAndroidBindingBuilder CreateBindingBuilder() => new MvxSetupBindingBuilder(this);

        /// <summary>Fills the registries through the Setup's overrides as soon as the binding builder registers them.</summary>
        protected virtual void RegisterBindingBuilderCallbacks()
        {
            Mvx.CallbackWhenRegistered<IMvxValueConverterRegistry>(FillValueConverters);
            Mvx.CallbackWhenRegistered<IMvxTargetBindingFactoryRegistry>(FillTargetFactories);
            Mvx.CallbackWhenRegistered<IMvxBindingNameRegistry>(FillBindingNames);
        }

        /// <summary>The converters of the app's assemblies, of the holders, and those of loaded plugins (Visibility: "Visibility", "InvertedVisibility").</summary>
        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            registry.Fill(ValueConverterAssemblies);
            foreach (var holder in ValueConverterHolders) registry.Fill(holder);
            if (Mvx.TryResolve(out IMvxPluginManager plugins) && plugins.IsPluginLoaded<MvvmCross.Plugins.Visibility.PluginLoader>())
            {
                registry.AddOrOverwrite("Visibility", new MvvmCross.Plugins.Visibility.MvxVisibilityValueConverter());
                registry.AddOrOverwrite("InvertedVisibility", new MvvmCross.Plugins.Visibility.MvxInvertedVisibilityValueConverter());
            }
        }
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) { }
        protected virtual void FillBindingNames(IMvxBindingNameRegistry registry) { }

        protected virtual IEnumerable<Type> ValueConverterHolders => new Type[0];
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies
        {
            get
            {
                var list = new List<Assembly> { GetType().Assembly };
                list.AddRange(GetViewModelAssemblies());
                return list.Distinct();
            }
        }

        protected virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };
        protected virtual IEnumerable<Assembly> GetViewModelAssemblies()
        {
            var app = Mvx.CanResolve<IMvxApplication>() ? Mvx.Resolve<IMvxApplication>() : null;
            return app == null ? new Assembly[0] : new[] { app.GetType().Assembly };
        }
        protected IEnumerable<Assembly> AndroidViewAssemblies => GetViewAssemblies();

        sealed class MvxSetupBindingBuilder : MvvmCross.Binding.Droid.MvxAndroidBindingBuilder
        {
            readonly MvxAndroidSetup _setup;
            public MvxSetupBindingBuilder(MvxAndroidSetup setup) { _setup = setup; }
        }
    }

    public enum MvxSetupState { Uninitialized, InitializingPrimary, InitializedPrimary, InitializingSecondary, Initialized }

    /// <summary>
    /// The one setup of the process: EnsureSingletonAvailable creates the app's Setup (the concrete MvxAndroidSetup
    /// subclass found in the loaded assemblies, built with the application context), EnsureInitialized runs it once.
    /// </summary>
    public class MvxAndroidSetupSingleton
    {
        static readonly object LockObject = new object();
        static MvxAndroidSetupSingleton _instance;
        MvxAndroidSetup _setup;
        bool _initialized;

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (LockObject)
            {
                if (_instance != null) return _instance;
                _instance = new MvxAndroidSetupSingleton();
                _instance.CreateSetup(applicationContext);
                return _instance;
            }
        }

        public static MvxAndroidSetupSingleton Instance => _instance;
        public MvxAndroidSetup Setup => _setup;

        /// <summary>Forgets the singleton (a fresh start of the stand-in host, e.g. between tests).</summary>
        public static void Reset() { lock (LockObject) _instance = null; }

        void CreateSetup(Context applicationContext)
        {
            var setupType = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .Where(t => t.IsClass && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t))
                .OrderBy(t => t.Name == "Setup" ? 0 : 1)
                .FirstOrDefault();
            if (setupType == null) throw new MvxException("Could not find a Setup class for application");
            _setup = (MvxAndroidSetup)Activator.CreateInstance(setupType, applicationContext);
        }

        /// <summary>
        /// _initialized is set before Initialize runs, so a setup that throws is not run again by a
        /// later call.
        /// </summary>
        public virtual void EnsureInitialized()
        {
            lock (LockObject)
            {
                if (_initialized) return;
                _initialized = true;
                _setup.Initialize();
            }
        }

        /// <summary>
        /// Runs the whole setup and then calls InitializationComplete on the calling thread.
        /// MvvmCross runs the primary setup here, runs the secondary setup on a thread-pool thread,
        /// and calls InitializationComplete when that finishes; a splash screen that arrives after
        /// setup is done is called back at once.
        /// </summary>
        public virtual void InitializeFromSplashScreen(MvvmCross.Platform.Droid.Views.IMvxAndroidSplashScreenActivity splashScreen)
        {
            EnsureInitialized();
            splashScreen?.InitializationComplete();
        }

        /// <summary>
        /// Does nothing in this stub. MvvmCross forgets the registered splash screen here, so it is
        /// no longer called back when initialization completes.
        /// </summary>
        public virtual void RemoveSplashScreen(MvvmCross.Platform.Droid.Views.IMvxAndroidSplashScreenActivity splashScreen) { }
    }
}

namespace MvvmCross.Droid.Views
{
    using MvvmCross.Droid.Platform;

    public interface IMvxLifetime
    {
        event EventHandler<MvxLifetimeEventArgs> LifetimeChanged;
    }
    public enum MvxLifetimeEvent { Launching, ActivatedFromMemory, ActivatedFromDisk, Deactivated, Closing }
    public class MvxLifetimeEventArgs : EventArgs
    {
        public MvxLifetimeEventArgs(MvxLifetimeEvent lifetimeEvent) { LifetimeEvent = lifetimeEvent; }
        public MvxLifetimeEvent LifetimeEvent { get; }
    }

    /// <summary>Follows the activities' lifecycles: keeps the top (last resumed) activity and raises the app's lifetime events.</summary>
    public class MvxAndroidLifetimeMonitor : IMvxAndroidActivityLifetimeListener, IMvxAndroidCurrentTopActivity, IMvxLifetime
    {
        int _createdActivityCount;
        public Activity Activity { get; private set; }
        public event EventHandler<MvxLifetimeEventArgs> LifetimeChanged;
        public virtual void OnCreate(Activity activity, Bundle eventArgs = null)
        {
            _createdActivityCount++;
            if (_createdActivityCount == 1) FireLifetimeChanged(MvxLifetimeEvent.Launching);
            Activity = activity;
        }
        public virtual void OnStart(Activity activity) => Activity = activity;
        public virtual void OnRestart(Activity activity) { }
        public virtual void OnResume(Activity activity) => Activity = activity;
        public virtual void OnPause(Activity activity) { }
        public virtual void OnStop(Activity activity) { }
        public virtual void OnDestroy(Activity activity)
        {
            if (Activity == activity) Activity = null;
            _createdActivityCount--;
            if (_createdActivityCount == 0) FireLifetimeChanged(MvxLifetimeEvent.Closing);
        }
        public virtual void OnViewNewIntent(Activity activity) { }
        protected void FireLifetimeChanged(MvxLifetimeEvent which) => LifetimeChanged?.Invoke(this, new MvxLifetimeEventArgs(which));
    }

    public interface IMvxView : IMvxBindingContextOwner
    {
        object DataContext { get; set; }
        IMvxViewModel ViewModel { get; set; }
    }
    public interface IMvxAndroidView : IMvxView, IMvxLayoutInflaterHolder { }

    public interface IMvxAndroidViewPresenter : IMvxViewPresenter { }

    /// <summary>A main-thread dispatcher (calls run at once here) that hands requests to the presenter.</summary>
    public class MvxAndroidViewDispatcher : MvxSimpleViewDispatcher
    {
        public MvxAndroidViewDispatcher(IMvxAndroidViewPresenter presenter) : base(presenter) { }
    }

    /// <summary>Turns requests into view models (instance requests carry theirs) and remembers instances handed to views.</summary>
    public static class MvxViewModelLoading
    {
        const string SubViewModelKey = "MvxSubViewModelKey";
        const string LaunchDataKey = "MvxLaunchData";
        static int _nextKey;
        static readonly Dictionary<int, IMvxViewModel> _cache = new Dictionary<int, IMvxViewModel>();

        public static void PutRequest(Intent intent, MvxViewModelRequest request)
        {
            if (request is MvxViewModelInstanceRequest ir && ir.ViewModelInstance != null)
            {
                var key = Interlocked.Increment(ref _nextKey);
                lock (_cache) _cache[key] = ir.ViewModelInstance;
                intent.PutExtra(SubViewModelKey, key);
            }
            if (Mvx.CanResolve<IMvxJsonConverter>() && Mvx.TryResolve(out IMvxNavigationSerializer serializer))
            {
                var plain = new MvxViewModelRequest(request.ViewModelType) { ParameterValues = request.ParameterValues, PresentationValues = request.PresentationValues };
                intent.PutExtra(LaunchDataKey, serializer.Serializer.SerializeObject(plain));
            }
            intent.PutExtra(LaunchDataKey + "Type", request.ViewModelType?.AssemblyQualifiedName);
        }

        public static IMvxViewModel LoadFromIntent(Intent intent, IMvxBundle savedState)
        {
            if (intent == null) return null;
            var key = intent.GetIntExtra(SubViewModelKey, 0);
            if (key != 0) { lock (_cache) { if (_cache.TryGetValue(key, out var vm)) { _cache.Remove(key); return vm; } } }
            var typeName = intent.GetStringExtra(LaunchDataKey + "Type");
            if (typeName == null) return null;
            var request = new MvxViewModelRequest(Type.GetType(typeName));
            var text = intent.GetStringExtra(LaunchDataKey);
            if (text != null && Mvx.CanResolve<IMvxJsonConverter>() && Mvx.TryResolve(out IMvxNavigationSerializer serializer))
            {
                var read = serializer.Serializer.DeserializeObject<MvxViewModelRequest>(text);
                if (read != null) { request.ParameterValues = read.ParameterValues ?? request.ParameterValues; request.PresentationValues = read.PresentationValues ?? request.PresentationValues; }
            }
            return Load(request, savedState);
        }

        /// <summary>Builds a view model for a request: IoC construction, Init(parameters), ReloadState, Start, Prepare, Initialize.</summary>
        public static IMvxViewModel Load(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request is MvxViewModelInstanceRequest ir && ir.ViewModelInstance != null) return ir.ViewModelInstance;
            if (request?.ViewModelType == null) return null;
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            viewModel.Init(new MvxBundle(request.ParameterValues));
            if (savedState != null) viewModel.ReloadState(savedState);
            viewModel.Start();
            viewModel.Prepare();
            viewModel.InitializeTask = new MvxNotifyTask(viewModel.Initialize() ?? System.Threading.Tasks.Task.CompletedTask);
            return viewModel;
        }

        /// <summary>The view model waits in an intent for its activity to be created.</summary>
        public static bool IsWaiting(IMvxViewModel viewModel) { lock (_cache) return _cache.ContainsValue(viewModel); }

        public static int Store(IMvxViewModel viewModel)
        {
            var key = Interlocked.Increment(ref _nextKey);
            lock (_cache) _cache[key] = viewModel;
            return key;
        }
    }

    /// <summary>The parts every Mvx Android view shares: the view model lifecycle calls and the lifetime listener.</summary>
    public static class MvxActivityViewExtensions
    {
        /// <summary>
        /// Unlike MvvmCross, this does not make sure the setup singleton exists and has run before
        /// the view model is loaded. It also keeps no view model cache across configuration
        /// changes. The saved state and the intent extras are read only if the converter is
        /// registered.
        /// </summary>
        public static void OnViewCreate(this IMvxAndroidView view, Bundle bundle)
        {
            if (view.ViewModel != null) return;
            IMvxBundle saved = null;
            if (bundle != null && Mvx.TryResolve(out IMvxSavedStateConverter converter)) saved = converter.Read(bundle);
            var vm = MvxViewModelLoading.LoadFromIntent((view as Activity)?.Intent, saved);
            if (vm != null) { view.ViewModel = vm; vm.ViewCreated(); }
        }
        public static void OnViewDestroy(this IMvxAndroidView view) => view.ViewModel?.ViewDestroy();
        public static void OnViewNewIntent(this IMvxAndroidView view) { }
        public static IMvxBundle CreateSaveStateBundle(this IMvxAndroidView view)
        {
            var bundle = new MvxBundle();
            view.ViewModel?.SaveState(bundle);
            return bundle;
        }
    }

    /// <summary>An Android activity with a view model and a binding context (MvvmCross's MvxActivity).</summary>
    public abstract class MvxActivity : Activity, IMvxAndroidView
    {
        protected MvxActivity() { BindingContext = new MvxAndroidBindingContext(this, this); }
        protected MvxActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(this, this); }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set { DataContext = value; OnViewModelSet(); } }
        protected virtual void OnViewModelSet() { }
        public MvxViewModelRequest Request { get; set; }
        public new LayoutInflater LayoutInflater => base.LayoutInflater;
        LayoutInflater IMvxLayoutInflaterHolder.LayoutInflater => LayoutInflater;
        public override void SetContentView(int layoutResId)
        {
            var view = this.BindingInflate(layoutResId, null);
            SetContentView(view);
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Mvx.TryResolve(out IMvxAndroidActivityLifetimeListener listener);
            listener?.OnCreate(this, bundle);
            this.OnViewCreate(bundle);
        }
        protected override void OnStart() { base.OnStart(); Listener?.OnStart(this); }
        protected override void OnRestart() { base.OnRestart(); Listener?.OnRestart(this); }
        protected override void OnResume() { base.OnResume(); Listener?.OnResume(this); ViewModel?.ViewAppearing(); ViewModel?.ViewAppeared(); }
        protected override void OnPause() { ViewModel?.ViewDisappearing(); base.OnPause(); Listener?.OnPause(this); }
        protected override void OnStop() { base.OnStop(); Listener?.OnStop(this); ViewModel?.ViewDisappeared(); }
        protected override void OnDestroy() { base.OnDestroy(); Listener?.OnDestroy(this); if (IsFinishing) this.OnViewDestroy(); }
        protected override void OnNewIntent(Intent intent) { base.OnNewIntent(intent); Listener?.OnViewNewIntent(this); }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (Mvx.TryResolve(out IMvxSavedStateConverter c)) c.Write(outState, this.CreateSaveStateBundle());
        }
        static IMvxAndroidActivityLifetimeListener Listener => Mvx.TryResolve(out IMvxAndroidActivityLifetimeListener l) ? l : null;
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }

    /// <summary>The splash screen: shows its layout, makes sure the setup has run, then starts the app (IMvxAppStart).</summary>
    public abstract class MvxSplashScreenActivity : MvxActivity, MvvmCross.Platform.Droid.Views.IMvxAndroidSplashScreenActivity
    {
        const int NoContent = 0;
        readonly int _resourceId;
        Bundle _bundle;
        protected MvxSplashScreenActivity(int resourceId = NoContent) { _resourceId = resourceId; RegisterSetupType(); }
        protected virtual void RegisterSetupType() { }
        protected override void OnCreate(Bundle bundle)
        {
            RequestWindowFeature(WindowFeatures.NoTitle);
            _bundle = bundle;
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext);
            base.OnCreate(bundle);
            if (_resourceId != NoContent) base.SetContentView(_resourceId);
            setup.InitializeFromSplashScreen(this);
        }
        protected void RequestWindowFeature(WindowFeatures feature) => Window.RequestFeature(feature);
        public virtual void InitializationComplete() => TriggerFirstNavigate();
        protected virtual void TriggerFirstNavigate() => Mvx.Resolve<IMvxAppStart>().Start(GetAppStartHint(_bundle));
        protected virtual object GetAppStartHint(object hint = null) => null;
    }

    /// <summary>
    /// The Android presenter: finds each request's view and presentation attribute, then shows an activity (an intent
    /// carrying the request, started from the top activity or the application context) or a fragment (in its host
    /// activity's container, the host being shown first when it is not on top). A request counts as shown, is kept and
    /// raises RequestShown only once its view is up: its activity created, its fragment attached (<see cref="ViewShown"/>).
    /// </summary>
    public class MvxAndroidViewPresenter : MvxViewPresenter, IMvxAndroidViewPresenter
    {
        protected IEnumerable<Assembly> AndroidViewAssemblies { get; }
        readonly List<MvxViewModelRequest> _shown = new List<MvxViewModelRequest>();
        readonly HashSet<IMvxViewModel> _closeOnceUp = new HashSet<IMvxViewModel>();
        Dictionary<Type, MvxPresentationAttributeAction> _attributeTypesActionsDictionary;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies) { AndroidViewAssemblies = androidViewAssemblies ?? new Assembly[0]; }

        /// <summary>The requests whose views came up so far (the last one is what is on screen).</summary>
        public IReadOnlyList<MvxViewModelRequest> ShownRequests { get { lock (_shown) return _shown.ToArray(); } }
        public static event EventHandler<MvxViewModelRequest> RequestShown;
        /// <summary>Raised when a fragment's view model is no longer shown (the fragment destroyed: removed, replaced, or its activity gone).</summary>
        public static event EventHandler<IMvxViewModel> ViewClosed;
        internal static void ViewGone(IMvxViewModel viewModel) { if (viewModel != null) ViewClosed?.Invoke(null, viewModel); }

        protected Activity CurrentActivity => Mvx.TryResolve(out IMvxAndroidCurrentTopActivity top) ? top.Activity : null;
        protected IMvxViewsContainer ViewsContainer => Mvx.Resolve<IMvxViewsContainer>();

        public Dictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary
        {
            get
            {
                if (_attributeTypesActionsDictionary == null)
                {
                    _attributeTypesActionsDictionary = new Dictionary<Type, MvxPresentationAttributeAction>();
                    RegisterAttributeTypes();
                }
                return _attributeTypesActionsDictionary;
            }
        }

        /// <summary>
        /// Only the activity attribute gets actions here. MvvmCross's Android presenter also
        /// registers the fragment and dialog fragment attributes. With this method alone, showing
        /// or closing a view marked with MvxFragmentPresentationAttribute or
        /// MvxDialogFragmentPresentationAttribute fails in ActionFor with a KeyNotFoundException.
        /// </summary>
        public virtual void RegisterAttributeTypes()
        {
            AttributeTypesToActionsDictionary.Add(typeof(MvxActivityPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowActivity(view, (MvxActivityPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseActivity(viewModel, (MvxActivityPresentationAttribute)attribute)
            });
        }

        /// <summary>
        /// MvvmCross first asks a view model that implements IMvxOverridePresentationAttribute for
        /// its own attribute; this stub goes straight to the view's attributes.
        /// </summary>
        public virtual MvxBasePresentationAttribute GetPresentationAttribute(Type viewModelType)
        {
            var viewType = ViewsContainer.GetViewType(viewModelType);
            var attributes = viewType.GetCustomAttributes(typeof(MvxBasePresentationAttribute), true).Cast<MvxBasePresentationAttribute>().ToList();
            var attribute = attributes.FirstOrDefault(a => a.ViewModelType == null || a.ViewModelType == viewModelType) ?? attributes.FirstOrDefault();
            if (attribute == null) attribute = CreateDefaultPresentationAttribute(viewType, viewModelType);
            attribute.ViewType = viewType;
            if (attribute.ViewModelType == null) attribute.ViewModelType = viewModelType;
            return attribute;
        }

        protected virtual MvxBasePresentationAttribute CreateDefaultPresentationAttribute(Type viewType, Type viewModelType)
            => new MvxActivityPresentationAttribute { ViewType = viewType, ViewModelType = viewModelType };

        /// <summary>
        /// Walks up the attribute's base types, so a subclass of a registered attribute type uses
        /// its base's actions. For example, a dialog fragment attribute would fall back to the
        /// fragment entry if one were registered. MvvmCross looks up only the exact attribute type.
        /// </summary>
        MvxPresentationAttributeAction ActionFor(Type attributeType)
        {
            for (var t = attributeType; t != null; t = t.BaseType)
                if (AttributeTypesToActionsDictionary.TryGetValue(t, out var action)) return action;
            throw new KeyNotFoundException($"The type {attributeType.Name} is not configured in the presenter dictionary");
        }

        public override void Show(MvxViewModelRequest request)
        {
            var attribute = GetPresentationAttribute(request.ViewModelType);
            ActionFor(attribute.GetType()).ShowAction(attribute.ViewType, attribute, request);
        }

        /// <summary>Called by a view once it is up (activity created, fragment attached to its container): the request of its view model is shown.</summary>
        public void ViewShown(IMvxViewModel viewModel)
        {
            if (viewModel == null) return;
            var request = new MvxViewModelInstanceRequest(viewModel);
            lock (_shown) _shown.Add(request);
            RequestShown?.Invoke(this, request);
            bool close;
            lock (_closeOnceUp) close = _closeOnceUp.Remove(viewModel);
            if (close) Close(viewModel);
        }

        public override void ChangePresentation(MvxPresentationHint hint)
        {
            if (HandlePresentationChange(hint)) return;
            if (hint is MvxClosePresentationHint close) { Close(close.ViewModelToClose); return; }
            MvxTrace.Warning("Hint ignored {0}", hint?.GetType().Name);
        }

        public override void Close(IMvxViewModel viewModel)
        {
            var attribute = GetPresentationAttribute(viewModel.GetType());
            ActionFor(attribute.GetType()).CloseAction(viewModel, attribute);
        }

        protected virtual void ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var intent = CreateIntentForRequest(request);
            if (attribute.Extras != null) intent.PutExtras(attribute.Extras);
            ShowIntent(intent);
        }

        /// <summary>
        /// When there is no top activity, or it is finishing, the intent is started from the
        /// application context with NewTask. MvvmCross logs a warning and starts nothing in that
        /// case.
        /// </summary>
        protected virtual void ShowIntent(Intent intent)
        {
            var activity = CurrentActivity;
            if (activity == null || activity.IsFinishing) { intent.AddFlags(ActivityFlags.NewTask); Android.App.Application.Context.StartActivity(intent); }
            else activity.StartActivity(intent);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            var context = (Context)CurrentActivity ?? Android.App.Application.Context;
            var intent = new Intent(context, viewType);
            MvxViewModelLoading.PutRequest(intent, request);
            intent.AddFlags(ActivityFlags.NewTask);
            return intent;
        }

        /// <summary>
        /// MvvmCross finishes only the top activity, and only when it shows this view model. This
        /// stub also searches ActivityHost.Activities and defers the close of a view model still
        /// waiting in an intent. ViewShown performs that deferred close once the view comes up.
        /// </summary>
        protected virtual bool CloseActivity(IMvxViewModel viewModel, MvxActivityPresentationAttribute attribute)
        {
            var activity = CurrentActivity;
            if (activity is IMvxView view && view.ViewModel == viewModel) { activity.Finish(); return true; }
            foreach (var a in ActivityHost.Activities) if (a is IMvxView v && v.ViewModel == viewModel) { a.Finish(); return true; }
            // closed while its activity is still on its way: it is finished as soon as it is created
            if (MvxViewModelLoading.IsWaiting(viewModel)) { lock (_closeOnceUp) _closeOnceUp.Add(viewModel); return true; }
            MvxTrace.Warning("Could not close ViewModel type {0} because no activity shows it", viewModel?.GetType().Name);
            return false;
        }
    }
}

namespace MvvmCross.Droid.Views.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
        public Bundle Extras { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public static int DefaultFragmentContentId = Android.Resource.Id.Content;
        public MvxFragmentPresentationAttribute() { }
        public MvxFragmentPresentationAttribute(Type activityHostViewModelType = null, int fragmentContentId = int.MinValue, bool addToBackStack = false,
            int enterAnimation = int.MinValue, int exitAnimation = int.MinValue, int popEnterAnimation = int.MinValue, int popExitAnimation = int.MinValue,
            int transitionStyle = int.MinValue, Type fragmentHostViewType = null, bool isCacheableFragment = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId == int.MinValue ? DefaultFragmentContentId : fragmentContentId;
            AddToBackStack = addToBackStack;
            EnterAnimation = enterAnimation; ExitAnimation = exitAnimation; PopEnterAnimation = popEnterAnimation; PopExitAnimation = popExitAnimation;
            TransitionStyle = transitionStyle;
            FragmentHostViewType = fragmentHostViewType;
            IsCacheableFragment = isCacheableFragment;
        }
        public Type ActivityHostViewModelType { get; set; }
        public int FragmentContentId { get; set; } = DefaultFragmentContentId;
        public bool AddToBackStack { get; set; }
        public int EnterAnimation { get; set; } = int.MinValue;
        public int ExitAnimation { get; set; } = int.MinValue;
        public int PopEnterAnimation { get; set; } = int.MinValue;
        public int PopExitAnimation { get; set; } = int.MinValue;
        public int TransitionStyle { get; set; } = int.MinValue;
        public Type FragmentHostViewType { get; set; }
        public bool IsCacheableFragment { get; set; }
        public string Tag { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxDialogFragmentPresentationAttribute() { }
        public MvxDialogFragmentPresentationAttribute(Type activityHostViewModelType = null, int fragmentContentId = int.MinValue, bool addToBackStack = false, bool cancelable = true)
            : base(activityHostViewModelType, fragmentContentId, addToBackStack) { Cancelable = cancelable; }
        public bool Cancelable { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxViewPagerFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxViewPagerFragmentPresentationAttribute() { }
        public MvxViewPagerFragmentPresentationAttribute(string title, int viewPagerResourceId, Type activityHostViewModelType = null, Type fragmentHostViewType = null)
            : base(activityHostViewModelType, int.MinValue, false, fragmentHostViewType: fragmentHostViewType) { Title = title; ViewPagerResourceId = viewPagerResourceId; }
        public string Title { get; set; }
        public int ViewPagerResourceId { get; set; }
    }
}

namespace MvvmCross.Droid
{
    public static class MvxDroidConstants { public const string Version = "5.6.stand-in"; }
}
