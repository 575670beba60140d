// Stand-in for MvvmCross 5.x (MvvmCross.Platform: IoC, dispatcher, converters, weak subscriptions,
// trace/logging, plugin manager, exceptions, UI primitives). It does the work in plain .NET.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        /// <summary>
        /// A container is made on demand here when none exists; in MvvmCross, Mvx resolves its
        /// provider from a container that setup has created, and this stub never hands back a
        /// missing one.
        /// </summary>
        static MvxSimpleIoCContainer Ioc => MvxSimpleIoCContainer.Instance ?? MvxSimpleIoCContainer.Initialize();

        public static T Resolve<T>() where T : class { return Ioc.Resolve<T>(); }
        public static object Resolve(Type type) { return Ioc.Resolve(type); }
        public static bool CanResolve<T>() where T : class { return Ioc.CanResolve(typeof(T)); }
        public static bool CanResolve(Type type) { return Ioc.CanResolve(type); }
        public static bool TryResolve<T>(out T resolved) where T : class { return Ioc.TryResolve(out resolved); }
        public static T IocConstruct<T>() where T : class { return (T)Ioc.IocConstruct(typeof(T)); }
        public static object IocConstruct(Type type) { return Ioc.IocConstruct(type); }
        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class { Ioc.RegisterSingleton(theObject); }
        public static void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class { Ioc.RegisterSingleton(theConstructor); }
        public static void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom { Ioc.RegisterType(typeof(TFrom), typeof(TTo)); }
        public static void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class { Ioc.RegisterType(constructor); }
        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class { Ioc.RegisterSingleton(constructor); }
        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            var ioc = Ioc;
            ioc.RegisterSingleton<TInterface>(() => (TInterface)ioc.IocConstruct(typeof(TType)));
        }
        public static void ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            var ioc = Ioc;
            ioc.RegisterSingleton<TInterface>((TInterface)ioc.IocConstruct(typeof(TType)));
        }
        public static void CallbackWhenRegistered<T>(Action<T> action) where T : class { Ioc.CallbackWhenRegistered(action); }
        public static void CallbackWhenRegistered<T>(Action action) where T : class { Ioc.CallbackWhenRegistered<T>(_ => action()); }
        public static void Trace(string message, params object[] args) { MvxTrace.Trace(MvxTraceLevel.Diagnostic, message, args); }
        public static void Warning(string message, params object[] args) { MvxTrace.Trace(MvxTraceLevel.Warning, message, args); }
        public static void Error(string message, params object[] args) { MvxTrace.Trace(MvxTraceLevel.Error, message, args); }
    }
}

namespace MvvmCross.Platform.IoC
{
    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException() { }
        public MvxIoCResolveException(string message, params object[] args) : base(message, args) { }
        public MvxIoCResolveException(Exception inner, string message, params object[] args) : base(inner, message, args) { }
    }

    /// <summary>A plain IoC container: singletons, lazy singletons, per-resolve factories, constructor injection.</summary>
    public class MvxSimpleIoCContainer
    {
        static readonly object StaticLock = new object();
        static MvxSimpleIoCContainer _instance;

        /// <summary>The current container (null until <see cref="Initialize"/> runs; Mvx makes one on demand).</summary>
        public static MvxSimpleIoCContainer Instance => _instance;

        /// <summary>Makes a fresh, empty container (plus the default main-thread dispatcher, plugin manager
        /// and navigation service) and makes it the current one.</summary>
        public static MvxSimpleIoCContainer Initialize()
        {
            // Each call builds and installs a new container, replacing any current one, and
            // registers defaults itself. In MvvmCross, Initialize returns the existing instance if
            // there is one and registers no services; setup code registers them.
            lock (StaticLock)
            {
                var container = new MvxSimpleIoCContainer();
                container.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxSynchronousMainThreadDispatcher());
                container.RegisterSingleton<IMvxPluginManager>(() => new MvxPluginManager());
                container.RegisterSingleton<MvvmCross.Core.Navigation.IMvxNavigationService>(() => new MvvmCross.Core.Navigation.MvxNavigationService());
                _instance = container;
                return container;
            }
        }

        /// <summary>Drops the current container; the next Mvx call makes a fresh one.</summary>
        public static void Clear()
        {
            lock (StaticLock)
                _instance = null;
        }

        abstract class Resolver
        {
            public abstract object Resolve();
        }

        sealed class InstanceResolver : Resolver
        {
            readonly object _instance;
            public InstanceResolver(object instance) { _instance = instance; }
            public override object Resolve() => _instance;
        }

        sealed class LazySingletonResolver : Resolver
        {
            readonly object _lock = new object();
            Func<object> _factory;
            object _instance;
            bool _built;
            public LazySingletonResolver(Func<object> factory) { _factory = factory; }
            public override object Resolve()
            {
                lock (_lock)
                {
                    if (!_built)
                    {
                        _instance = _factory();
                        _built = true;
                        _factory = null;
                    }
                    return _instance;
                }
            }
        }

        sealed class FactoryResolver : Resolver
        {
            readonly Func<object> _factory;
            public FactoryResolver(Func<object> factory) { _factory = factory; }
            public override object Resolve() => _factory();
        }

        readonly object _lock = new object();
        readonly Dictionary<Type, Resolver> _resolvers = new Dictionary<Type, Resolver>();
        readonly Dictionary<Type, List<Action>> _waiters = new Dictionary<Type, List<Action>>();

        public bool CanResolve(Type type)
        {
            lock (_lock)
                return _resolvers.ContainsKey(type);
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool TryResolve<T>(out T resolved) where T : class
        {
            object result;
            var ok = TryResolve(typeof(T), out result);
            resolved = ok ? (T)result : null;
            return ok;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Resolver resolver;
            lock (_lock)
                _resolvers.TryGetValue(type, out resolver);
            if (resolver == null)
            {
                resolved = null;
                return false;
            }
            resolved = resolver.Resolve();
            return true;
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            object result;
            if (TryResolve(type, out result))
                return result;
            // Resolve builds an unregistered concrete class here; MvvmCross's Resolve throws
            // MvxIoCResolveException for any type that has not been registered.
            if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string))
                return IocConstruct(type);
            throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => Register(typeof(TInterface), new InstanceResolver(theObject));

        public void RegisterSingleton(Type type, object theObject) => Register(type, new InstanceResolver(theObject));

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
            => Register(typeof(TInterface), new LazySingletonResolver(() => theConstructor()));

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Register(typeof(TInterface), new FactoryResolver(() => constructor()));

        public void RegisterType(Type from, Type to) => Register(from, new FactoryResolver(() => IocConstruct(to)));

        void Register(Type type, Resolver resolver)
        {
            List<Action> waiting;
            lock (_lock)
            {
                _resolvers[type] = resolver;
                if (_waiters.TryGetValue(type, out waiting))
                    _waiters.Remove(type);
            }
            if (waiting != null)
                foreach (var action in waiting)
                    action();
        }

        /// <summary>Runs the action once: now if T is registered, else on T's next registration.</summary>
        public void CallbackWhenRegistered<T>(Action<T> action) where T : class
        {
            Action callback = () => action(Resolve<T>());
            lock (_lock)
            {
                if (!_resolvers.ContainsKey(typeof(T)))
                {
                    List<Action> list;
                    if (!_waiters.TryGetValue(typeof(T), out list))
                        _waiters[typeof(T)] = list = new List<Action>();
                    list.Add(callback);
                    return;
                }
            }
            callback();
        }

        /// <summary>Builds the type with the public constructor that has the most parameters all of which
        /// can be resolved (an optional parameter that can't be resolved takes its default).</summary>
        public object IocConstruct(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                    continue;
                var args = new object[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                {
                    object value;
                    args[i] = TryResolve(parameters[i].ParameterType, out value) ? value : parameters[i].DefaultValue;
                }
                try
                {
                    return constructor.Invoke(args);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            throw new MvxIoCResolveException("Failed to construct {0}: no public constructor whose parameters can all be resolved", type.FullName);
        }
    }
}

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }

    /// <summary>
    /// Default dispatcher: runs the action at once on the calling thread, one action at a time (as a main thread does:
    /// actions asked for from several threads never run side by side).
    /// </summary>
    public class MvxSynchronousMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        static readonly object MainThread = new object();

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            // Runs the action on the caller's thread under a process-wide lock, where MvvmCross
            // platform dispatchers marshal it to the UI thread.
            lock (MainThread)
            {
                if (!maskExceptions)
                {
                    action();
                    return true;
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Mvx.Error("Exception masked on main thread action: {0}", e);
                }
                return true;
            }
        }
    }

    public static class MvxSingleton
    {
        /// <summary>Drops every registration: the next Mvx call starts with a fresh container.</summary>
        public static void ClearAllSingletons() { MvxSimpleIoCContainer.Clear(); }
    }
}

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>What a converter returns when it can't convert the value.</summary>
    public static class MvxBindingConstant
    {
        public static readonly object DoNothing = new object();
        public static readonly object UnsetValue = new object();
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(GetType().Name + " does not convert"); }
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(GetType().Name + " does not convert back"); }
    }
    public abstract class MvxValueConverter<TFrom> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TFrom typed)
                return Convert(typed, targetType, parameter, culture);
            if (value == null && default(TFrom) == null)
                return Convert(default(TFrom), targetType, parameter, culture);
            return MvxBindingConstant.UnsetValue;
        }
        protected virtual object Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(GetType().Name + " does not convert"); }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { return TypedConvertBack(value, targetType, parameter, culture); }
        protected virtual TFrom TypedConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(GetType().Name + " does not convert back"); }
    }
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TFrom typed)
                return Convert(typed, targetType, parameter, culture);
            if (value == null && default(TFrom) == null)
                return Convert(default(TFrom), targetType, parameter, culture);
            return MvxBindingConstant.UnsetValue;
        }
        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(GetType().Name + " does not convert"); }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TTo typed)
                return ConvertBack(typed, targetType, parameter, culture);
            if (value == null && default(TTo) == null)
                return ConvertBack(default(TTo), targetType, parameter, culture);
            return MvxBindingConstant.UnsetValue;
        }
        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(GetType().Name + " does not convert back"); }
    }
}

namespace MvvmCross.Platform.WeakSubscription
{
    // The subscriptions hold the handler strongly; Dispose unsubscribes it.
    public class MvxNotifyCollectionChangedEventSubscription : IDisposable
    {
        INotifyCollectionChanged _source;
        readonly NotifyCollectionChangedEventHandler _handler;
        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> targetEventHandler)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _handler = (s, e) => targetEventHandler(s, e);
            _source.CollectionChanged += _handler;
        }
        public void Dispose()
        {
            if (_source == null) return;
            _source.CollectionChanged -= _handler;
            _source = null;
        }
    }
    public class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        INotifyPropertyChanged _source;
        readonly PropertyChangedEventHandler _handler;
        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> targetEventHandler)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _handler = (s, e) => targetEventHandler(s, e);
            _source.PropertyChanged += _handler;
        }
        public void Dispose()
        {
            if (_source == null) return;
            _source.PropertyChanged -= _handler;
            _source = null;
        }
    }
    public class MvxNamedNotifyPropertyChangedEventSubscription<T> : IDisposable
    {
        INotifyPropertyChanged _source;
        readonly PropertyChangedEventHandler _handler;
        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> targetEventHandler)
            : this(source, MvxPropertyNames.FromExpression(property), targetEventHandler) { }
        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, string propertyName, EventHandler<PropertyChangedEventArgs> targetEventHandler)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _handler = (s, e) =>
            {
                // An empty name means "every property changed".
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                    targetEventHandler(s, e);
            };
            _source.PropertyChanged += _handler;
        }
        public void Dispose()
        {
            if (_source == null) return;
            _source.PropertyChanged -= _handler;
            _source = null;
        }
    }
    public class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable where TSource : class
    {
        TSource _source;
        readonly EventInfo _event;
        readonly Delegate _handler;
        public MvxWeakEventSubscription() { }
        public MvxWeakEventSubscription(TSource source, string eventName, EventHandler<TEventArgs> targetEventHandler)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _event = typeof(TSource).GetEvent(eventName) ?? throw new ArgumentException("No event " + eventName + " on " + typeof(TSource).Name, nameof(eventName));
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, targetEventHandler.Target, targetEventHandler.Method);
            _event.AddEventHandler(_source, _handler);
        }
        public void Dispose()
        {
            if (_source == null) return;
            _event.RemoveEventHandler(_source, _handler);
            _source = null;
        }
    }
    public class MvxCanExecuteChangedEventSubscription : IDisposable
    {
        ICommand _source;
        readonly EventHandler _handler;
        public MvxCanExecuteChangedEventSubscription(ICommand source, EventHandler<EventArgs> targetEventHandler)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _handler = (s, e) => targetEventHandler(s, e);
            _source.CanExecuteChanged += _handler;
        }
        public void Dispose()
        {
            if (_source == null) return;
            _source.CanExecuteChanged -= _handler;
            _source = null;
        }
    }
    public static class MvxWeakSubscriptionExtensionMethods
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler) { return new MvxNotifyPropertyChangedEventSubscription(source, eventHandler); }
        public static MvxNamedNotifyPropertyChangedEventSubscription<T> WeakSubscribe<T>(this INotifyPropertyChanged source, Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> eventHandler) { return new MvxNamedNotifyPropertyChangedEventSubscription<T>(source, property, eventHandler); }
        public static MvxNamedNotifyPropertyChangedEventSubscription<object> WeakSubscribe(this INotifyPropertyChanged source, string property, EventHandler<PropertyChangedEventArgs> eventHandler) { return new MvxNamedNotifyPropertyChangedEventSubscription<object>(source, property, eventHandler); }
        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler) { return new MvxNotifyCollectionChangedEventSubscription(source, eventHandler); }
        public static MvxCanExecuteChangedEventSubscription WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler) { return new MvxCanExecuteChangedEventSubscription(source, eventHandler); }
    }

    static class MvxPropertyNames
    {
        public static string FromExpression(LambdaExpression expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("Expression must name a property: " + expression, nameof(expression));
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel { Diagnostic, Warning, Error }
    public static class MvxTrace
    {
        public static void Trace(string message, params object[] args) { Trace(MvxTraceLevel.Diagnostic, message, args); }
        public static void Warning(string message, params object[] args) { Trace(MvxTraceLevel.Warning, message, args); }
        public static void Error(string message, params object[] args) { Trace(MvxTraceLevel.Error, message, args); }
        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            var text = Format(message, args);
            System.Diagnostics.Debug.WriteLine(level + ": " + text);
            if (level != MvxTraceLevel.Diagnostic)
                Console.Error.WriteLine("mvx:" + level + ": " + text);
        }

        internal static string Format(string message, object[] args)
        {
            if (message == null)
                return string.Empty;
            if (args == null || args.Length == 0)
                return message;
            try
            {
                return string.Format(CultureInfo.InvariantCulture, message, args);
            }
            catch (FormatException)
            {
                return message + " " + string.Join(", ", args);
            }
        }
    }
    /// <summary>
    /// Declares no members here, unlike MvvmCross's IMvxTrace, which declares trace methods that
    /// MvxTrace forwards to.
    /// </summary>
    public interface IMvxTrace { }

    /// <summary>Serializes objects to and from JSON text (the Json plugin implements it).</summary>
    public interface IMvxJsonConverter
    {
        T DeserializeObject<T>(string inputText);
        string SerializeObject(object toSerialise);
        object DeserializeObject(Type type, string inputText);
    }
}

namespace MvvmCross.Platform.Logging
{
    public enum MvxLogLevel { Trace, Debug, Info, Warn, Error, Fatal }
    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    /// <summary>A log that writes Warn and above to Console.Error and everything to Debug.</summary>
    public class MvxConsoleLog : IMvxLog
    {
        readonly string _name;
        public MvxConsoleLog(string name = null) { _name = name; }
        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            if (messageFunc == null)
                return true;
            var text = logLevel + (_name == null ? "" : " " + _name) + ": " + MvxTrace.Format(messageFunc(), formatParameters);
            if (exception != null)
                text += Environment.NewLine + exception;
            System.Diagnostics.Debug.WriteLine(text);
            if (logLevel >= MvxLogLevel.Warn)
                Console.Error.WriteLine(text);
            return true;
        }
    }

    public static class MvxLogExtensions
    {
        static void Write(IMvxLog logger, MvxLogLevel level, Exception exception, string message, object[] args)
        {
            // A null logger falls back to a new console log here, whereas the LibLog-style
            // extensions in MvvmCross reject a null logger with ArgumentNullException.
            if (logger == null)
                logger = new MvxConsoleLog();
            logger.Log(level, () => message, exception, args);
        }
        public static void Error(this IMvxLog logger, string message, params object[] args) { Write(logger, MvxLogLevel.Error, null, message, args); }
        public static void Error(this IMvxLog logger, Exception exception, string message, params object[] args) { Write(logger, MvxLogLevel.Error, exception, message, args); }
        public static void Warn(this IMvxLog logger, string message, params object[] args) { Write(logger, MvxLogLevel.Warn, null, message, args); }
        public static void Info(this IMvxLog logger, string message, params object[] args) { Write(logger, MvxLogLevel.Info, null, message, args); }
        public static void Debug(this IMvxLog logger, string message, params object[] args) { Write(logger, MvxLogLevel.Debug, null, message, args); }
        public static void Trace(this IMvxLog logger, string message, params object[] args) { Write(logger, MvxLogLevel.Trace, null, message, args); }
    }
}

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader;
        void EnsurePluginLoaded(Type loaderType);
        bool IsPluginLoaded<T>() where T : IMvxPluginLoader;
    }
    public interface IMvxPluginLoader { void EnsureLoaded(); }
    public interface IMvxPlugin { void Load(); }
    public interface IMvxBootstrapAction { void Run(); }

    /// <summary>Loads each plugin once, through its loader's static Instance (or a new loader).</summary>
    public class MvxPluginManager : IMvxPluginManager
    {
        readonly object _lock = new object();
        readonly HashSet<Type> _loaded = new HashSet<Type>();

        public void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader { EnsurePluginLoaded(typeof(TLoader)); }

        public void EnsurePluginLoaded(Type loaderType)
        {
            lock (_lock)
            {
                if (!_loaded.Add(loaderType))
                    return;
            }
            var loader = FindLoader(loaderType);
            loader.EnsureLoaded();
        }

        public bool IsPluginLoaded<T>() where T : IMvxPluginLoader
        {
            lock (_lock)
                return _loaded.Contains(typeof(T));
        }

        static IMvxPluginLoader FindLoader(Type loaderType)
        {
            var instance = loaderType.GetField("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                ?? loaderType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            if (instance is IMvxPluginLoader loader)
                return loader;
            return (IMvxPluginLoader)Activator.CreateInstance(loaderType);
        }
    }

    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction where TPluginLoader : IMvxPluginLoader
    {
        public virtual void Run()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePluginLoaded<TPluginLoader>();
        }
    }

    public class MvxLoaderPluginBootstrapAction<TPluginLoader, TPlugin> : MvxPluginBootstrapAction<TPluginLoader>
        where TPluginLoader : IMvxPluginLoader
        where TPlugin : IMvxPlugin
    {
        public override void Run()
        {
            base.Run();
            var plugin = (TPlugin)Mvx.IocConstruct(typeof(TPlugin));
            plugin.Load();
        }
    }
}

namespace MvvmCross.Platform.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException() { }
        public MvxException(string message, params object[] args) : base(MvxTrace.Format(message, args)) { }
        public MvxException(Exception inner, string message, params object[] args) : base(MvxTrace.Format(message, args), inner) { }
    }
}

namespace MvvmCross.Platform.UI
{
    public class MvxColor
    {
        public MvxColor(int red, int green, int blue, int alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }
        public int R { get; private set; }
        public int G { get; private set; }
        public int B { get; private set; }
        public int A { get; private set; }
        public int ARGB => (A << 24) | (R << 16) | (G << 8) | B;
    }
    public enum MvxVisibility { Visible, Collapsed, Hidden }
}
