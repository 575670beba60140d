// Stand-in for MvvmCross 5.x types the Android setup uses (MvvmCross.Core / MvvmCross.Platform / Visibility plugin):
// the view lookup (views container, view finder, presentation attributes), the view model by-name lookup, the
// navigation serializer, property injection, exception text and the visibility converter bases.
// It does the work in plain .NET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.UI;

namespace MvvmCross.Platform.Platform
{
    public interface IMvxTextSerializer
    {
        T DeserializeObject<T>(string inputText);
        string SerializeObject(object toSerialise);
        object DeserializeObject(Type type, string inputText);
    }
}

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxNavigationSerializer
    {
        IMvxTextSerializer Serializer { get; }
    }
}

namespace MvvmCross.Core.Platform
{

    /// <summary>Serializes navigation requests with the registered IMvxJsonConverter (the Json plugin).</summary>
    public class MvxNavigationSerializer : IMvxNavigationSerializer
    {
        public IMvxTextSerializer Serializer { get; } = new JsonTextSerializer();
        sealed class JsonTextSerializer : IMvxTextSerializer
        {
            static IMvxJsonConverter Json => Mvx.Resolve<IMvxJsonConverter>();
            public T DeserializeObject<T>(string inputText) => Json.DeserializeObject<T>(inputText);
            public string SerializeObject(object toSerialise) => Json.SerializeObject(toSerialise);
            public object DeserializeObject(Type type, string inputText) => Json.DeserializeObject(type, inputText);
        }
    }
}

namespace MvvmCross.Core.Views
{
    public interface IMvxViewFinder
    {
        Type GetViewType(Type viewModelType);
    }

    public interface IMvxViewsContainer : IMvxViewFinder
    {
        void Add(Type viewModelType, Type viewType);
        void Add<TViewModel, TView>() where TViewModel : IMvxViewModel;
        void AddAll(IDictionary<Type, Type> viewModelViewLookup);
        void AddSecondary(IMvxViewFinder finder);
        void SetLastResort(IMvxViewFinder finder);
    }

    /// <summary>The view model to view lookup: explicit entries first, then secondary finders, then the naming convention (XViewModel to XView/XActivity/XFragment).</summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        readonly Dictionary<Type, Type> _bindingMap = new Dictionary<Type, Type>();
        readonly List<IMvxViewFinder> _secondary = new List<IMvxViewFinder>();
        IMvxViewFinder _lastResort;
        public IEnumerable<Assembly> ViewAssemblies { get; set; } = new Assembly[0];
        public void Add(Type viewModelType, Type viewType) { lock (_bindingMap) _bindingMap[viewModelType] = viewType; }
        public void Add<TViewModel, TView>() where TViewModel : IMvxViewModel => Add(typeof(TViewModel), typeof(TView));
        public void AddAll(IDictionary<Type, Type> viewModelViewLookup) { foreach (var kv in viewModelViewLookup) Add(kv.Key, kv.Value); }
        public void AddSecondary(IMvxViewFinder finder) => _secondary.Add(finder);
        public void SetLastResort(IMvxViewFinder finder) => _lastResort = finder;
        /// <summary>
        /// Unlike MvvmCross, whose container consults only its explicit map, the secondary finders
        /// and the last resort (convention pairs are put into that map at setup), this stub also
        /// searches ViewAssemblies by name between the secondary finders and the last resort. For
        /// LoginViewModel it takes the first non-abstract type named LoginView, LoginActivity or
        /// LoginFragment, assembly by assembly, and it skips generic view model names. With
        /// ViewAssemblies left empty, that step finds nothing.
        /// </summary>
        public Type GetViewType(Type viewModelType)
        {
            if (viewModelType == null) return null;
            lock (_bindingMap) if (_bindingMap.TryGetValue(viewModelType, out var view)) return view;
            foreach (var f in _secondary) { var v = f.GetViewType(viewModelType); if (v != null) return v; }
            var byName = FindByConvention(viewModelType);
            if (byName != null) return byName;
            var last = _lastResort?.GetViewType(viewModelType);
            if (last != null) return last;
            throw new MvvmCross.Platform.Exceptions.MvxException("View Type not found for {0}", viewModelType);
        }
        Type FindByConvention(Type viewModelType)
        {
            var name = viewModelType.Name;
            if (name.Contains('`')) return null;
            if (!name.EndsWith("ViewModel")) return null;
            var stem = name.Substring(0, name.Length - "ViewModel".Length);
            var candidates = new[] { stem + "View", stem + "Activity", stem + "Fragment" };
            foreach (var a in ViewAssemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var match = types.FirstOrDefault(t => !t.IsAbstract && candidates.Contains(t.Name));
                if (match != null) return match;
            }
            return null;
        }
    }

    public interface IMvxPresentationAttribute
    {
        Type ViewModelType { get; set; }
        Type ViewType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public abstract class MvxBasePresentationAttribute : Attribute, IMvxPresentationAttribute
    {
        public Type ViewModelType { get; set; }
        public Type ViewType { get; set; }
    }

    public class MvxPresentationAttributeAction
    {
        public Action<Type, IMvxPresentationAttribute, MvxViewModelRequest> ShowAction { get; set; }
        public Func<IMvxViewModel, IMvxPresentationAttribute, bool> CloseAction { get; set; }
    }

    public interface IMvxOverridePresentationAttribute
    {
        MvxBasePresentationAttribute PresentationAttribute();
    }
}

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelByNameLookup
    {
        bool TryLookupByName(string name, out Type viewModelType);
        bool TryLookupByFullName(string name, out Type viewModelType);
    }

    public interface IMvxViewModelByNameRegistry
    {
        void Add(Type viewModelType);
        void Add<TViewModel>() where TViewModel : IMvxViewModel;
        void AddAll(Assembly assembly);
    }

    /// <summary>View model types by short and full name.</summary>
    public class MvxViewModelByNameLookup : IMvxViewModelByNameLookup, IMvxViewModelByNameRegistry
    {
        readonly Dictionary<string, Type> _byName = new Dictionary<string, Type>();
        readonly Dictionary<string, Type> _byFullName = new Dictionary<string, Type>();
        public void Add(Type viewModelType) { lock (_byName) { _byName[viewModelType.Name] = viewModelType; _byFullName[viewModelType.FullName] = viewModelType; } }
        public void Add<TViewModel>() where TViewModel : IMvxViewModel => Add(typeof(TViewModel));
        public void AddAll(Assembly assembly)
        {
            foreach (var t in assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(IMvxViewModel).IsAssignableFrom(t))) Add(t);
        }
        public bool TryLookupByName(string name, out Type viewModelType) { lock (_byName) return _byName.TryGetValue(name, out viewModelType); }
        public bool TryLookupByFullName(string name, out Type viewModelType) { lock (_byName) return _byFullName.TryGetValue(name, out viewModelType); }
    }
}

namespace MvvmCross.Platform.IoC
{
    /// <summary>Fills a constructed object's public interface-typed settable properties from the IoC (MvvmCross's property injection).</summary>
    public class MvxPropertyInjector
    {
        public MvxPropertyInjector() { }
        public virtual void Inject(object target)
        {
            foreach (var p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite || !p.PropertyType.IsInterface || p.GetValue(target) != null) continue;
                if (Mvx.CanResolve(p.PropertyType)) p.SetValue(target, Mvx.Resolve(p.PropertyType));
            }
        }
    }
}

namespace MvvmCross.Platform.Exceptions
{
    public static class MvxExceptionExtensions
    {
        /// <summary>The exception's type, message and stack, then its inner exceptions (MvvmCross's ToLongString).</summary>
        public static string ToLongString(this Exception exception)
        {
            if (exception == null) return "null exception";
            var text = exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace;
            if (exception.InnerException != null) text += Environment.NewLine + "InnerException was " + exception.InnerException.ToLongString();
            return text;
        }
    }
}

namespace MvvmCross.Plugins.Visibility
{
    public abstract class MvxBaseVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Convert(value, parameter, culture);
        protected abstract MvxVisibility Convert(object value, object parameter, CultureInfo culture);
    }

    public abstract class MvxBaseVisibilityValueConverter<T> : MvxValueConverter<T, MvxVisibility>
    {
        protected override MvxVisibility Convert(T value, Type targetType, object parameter, CultureInfo culture) => Convert(value, parameter, culture);
        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);
    }
}
