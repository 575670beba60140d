// Stand-in for MvvmCross 5's binding engine (MvvmCross.Binding: BindingContext, Bindings.Target, Bindings.Target.
// Construction, Binders, Combiners, Attributes, ExtensionMethods). Fluent binding sets bind a view model property
// path to a target: a custom target binding (from the registry), a view event (Click and the like) executing a
// command, or a plain property of the target set by reflection; converters run both ways; two-way targets push
// their changes back to the source. Bindings follow the binding context's DataContext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode { Default, TwoWay, OneWay, OneTime, OneWayToSource }

    public static class MvxBindingTrace
    {
        public static void Trace(string message, params object[] args) => MvxTrace.Trace(MvxTraceLevel.Diagnostic, "Binding: " + message, args);
        public static void Trace(MvxTraceLevel level, string message, params object[] args) => MvxTrace.Trace(level, "Binding: " + message, args);
        public static void Warning(string message, params object[] args) => Trace(MvxTraceLevel.Warning, message, args);
        public static void Error(string message, params object[] args) => Trace(MvxTraceLevel.Error, message, args);
    }

    public abstract class MvxBinding : IDisposable
    {
        ~MvxBinding() { Dispose(false); }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool isDisposing) { }
    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>Marks a target property that is set to null when its binding is cleared.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MvxSetToNullAfterBindingAttribute : Attribute { }
}

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        void SetValue(object value);
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
        MvxBindingMode DefaultMode { get; }
        void SubscribeToEvents();
    }

    public abstract class MvxTargetBinding : MvxBinding, IMvxTargetBinding
    {
        readonly WeakReference _target;
        protected MvxTargetBinding(object target) { _target = new WeakReference(target); }
        protected object Target => _target.Target;
        public abstract Type TargetType { get; }
        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        public virtual void SubscribeToEvents() { }
        public abstract void SetValue(object value);
        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
        protected virtual void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
    }

    public abstract class MvxTargetBinding<TTarget, TValue> : MvxTargetBinding where TTarget : class
    {
        protected MvxTargetBinding(TTarget target) : base(target) { }
        protected new TTarget Target => (TTarget)base.Target;
        public override Type TargetType => typeof(TValue);
        public override void SetValue(object value) { var t = Target; if (t != null) SetValue((TValue)value); }
        protected abstract void SetValue(TValue value);
    }

    /// <summary>A target binding that turns the value into the target type and sets it on the target (ignoring its own echo).</summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        bool _isUpdatingSource, _isUpdatingTarget;
        object _updatingSourceWith;
        protected MvxConvertingTargetBinding(object target) : base(target) { }
        protected virtual bool ShouldSkipSetValueForPlatformSpecificReasons(object target, object value) => false;
        protected virtual bool ShouldSkipSetValueAsHaveNearlyIdenticalNumericText(object target, object value) => false;
        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null) return;
            if (_isUpdatingSource && Equals(value, _updatingSourceWith)) return;
            var converted = MvxBindingValueConversion.ConvertTo(value, TargetType);
            if (ShouldSkipSetValueForPlatformSpecificReasons(target, converted)) return;
            try { _isUpdatingTarget = true; SetValueImpl(target, converted); }
            finally { _isUpdatingTarget = false; }
        }
        protected abstract void SetValueImpl(object target, object value);
        protected override void FireValueChanged(object newValue)
        {
            if (_isUpdatingTarget) return;
            try { _isUpdatingSource = true; _updatingSourceWith = newValue; base.FireValueChanged(newValue); }
            finally { _isUpdatingSource = false; _updatingSourceWith = null; }
        }
    }

    /// <summary>Turns bound values into a target's type (enums from names/numbers, numbers between kinds, anything to string).</summary>
    public static class MvxBindingValueConversion
    {
        public static object ConvertTo(object value, Type targetType)
        {
            if (value == null || targetType == null || targetType == typeof(object) || targetType.IsInstanceOfType(value)) return value;
            if (value == MvxBindingConstant.UnsetValue || value == MvxBindingConstant.DoNothing) return value;
            var underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            try
            {
                if (underlying == typeof(string)) return System.Convert.ToString(value, CultureInfo.CurrentCulture);
                if (underlying.IsEnum) return value is string s ? Enum.Parse(underlying, s, true) : Enum.ToObject(underlying, value);
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying)) return System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException)
            {
                MvxBindingTrace.Warning("Failed to convert {0} to {1}: {2}", value, targetType.Name, e.Message);
            }
            return value;
        }
    }

    /// <summary>Binds a plain property of the target (by reflection); two-way when the target raises {Property}Changed or is an INotifyPropertyChanged.</summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        readonly PropertyInfo _property;
        readonly EventInfo _changed;
        Delegate _handler;
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property) : base(target)
        {
            _property = property;
            _changed = target.GetType().GetEvent(property.Name + "Changed");
        }
        public override Type TargetType => _property.PropertyType;
        public override MvxBindingMode DefaultMode => _changed != null || Target is INotifyPropertyChanged ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;
        protected override void SetValueImpl(object target, object value)
        {
            if (value == MvxBindingConstant.UnsetValue || value == MvxBindingConstant.DoNothing) return;
            if (value == null && _property.PropertyType.IsValueType && Nullable.GetUnderlyingType(_property.PropertyType) == null) value = Activator.CreateInstance(_property.PropertyType);
            _property.SetValue(target, value);
        }
        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null) return;
            if (_changed != null)
            {
                var invoke = _changed.EventHandlerType.GetMethod("Invoke");
                var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                var body = Expression.Call(Expression.Constant(this), typeof(MvxPropertyInfoTargetBinding).GetMethod(nameof(OnTargetChanged), BindingFlags.NonPublic | BindingFlags.Instance));
                _handler = Expression.Lambda(_changed.EventHandlerType, body, ps).Compile();
                _changed.AddEventHandler(target, _handler);
            }
            else if (target is INotifyPropertyChanged npc) npc.PropertyChanged += OnPropertyChanged;
        }
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e) { if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _property.Name) OnTargetChanged(); }
        void OnTargetChanged() { var t = Target; if (t != null) FireValueChanged(_property.GetValue(t)); }
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var t = Target;
                if (t != null)
                {
                    if (_changed != null && _handler != null) _changed.RemoveEventHandler(t, _handler);
                    if (t is INotifyPropertyChanged npc) npc.PropertyChanged -= OnPropertyChanged;
                    if (_property.GetCustomAttribute<MvvmCross.Binding.Attributes.MvxSetToNullAfterBindingAttribute>() != null && _property.CanWrite) _property.SetValue(t, null);
                }
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Binds an event of the target (EventHandler or EventHandler&lt;T&gt;) to an ICommand: the command runs when the event is raised and may run.</summary>
    public class MvxEventHandlerEventInfoTargetBinding : MvxTargetBinding
    {
        readonly EventInfo _event;
        readonly Delegate _handler;
        ICommand _command;
        public MvxEventHandlerEventInfoTargetBinding(object target, EventInfo targetEventInfo) : base(target)
        {
            _event = targetEventInfo;
            var invoke = _event.EventHandlerType.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            var body = Expression.Call(Expression.Constant(this), typeof(MvxEventHandlerEventInfoTargetBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            _handler = Expression.Lambda(_event.EventHandlerType, body, ps).Compile();
            _event.AddEventHandler(target, _handler);
        }
        public override Type TargetType => typeof(ICommand);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        public object CommandParameter { get; set; }
        public override void SetValue(object value) => _command = value as ICommand;
        void OnEvent() { var c = _command; if (c != null && c.CanExecute(CommandParameter)) c.Execute(CommandParameter); }
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing) { var t = Target; if (t != null) _event.RemoveEventHandler(t, _handler); }
            base.Dispose(isDisposing);
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactory
    {
        IEnumerable<MvxTypeAndNamePair> SupportedTypes { get; }
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public class MvxTypeAndNamePair
    {
        public MvxTypeAndNamePair(Type type, string name) { Type = type; Name = name; }
        public Type Type { get; }
        public string Name { get; }
    }

    public interface IMvxTargetBindingFactoryRegistry : IMvxTargetBindingFactory
    {
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
        void AddOrOverwrite(Type type, string name, IMvxTargetBindingFactory factory);
        void AddOrOverwrite(IMvxTargetBindingFactory factory);
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxTargetBindingFactory where TTarget : class
    {
        readonly string _targetName;
        readonly Func<TTarget, IMvxTargetBinding> _factory;
        public MvxCustomBindingFactory(string targetName, Func<TTarget, IMvxTargetBinding> factory) { _targetName = targetName; _factory = factory; }
        public IEnumerable<MvxTypeAndNamePair> SupportedTypes => new[] { new MvxTypeAndNamePair(typeof(TTarget), _targetName) };
        public IMvxTargetBinding CreateBinding(object target, string targetName) => target is TTarget t ? _factory(t) : null;
    }

    /// <summary>
    /// Finds the target binding for a (target, name): a registered factory for the target's type or a base type, then
    /// an event of that name (bound to a command), then a property of that name (set by reflection).
    /// </summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        readonly Dictionary<(Type, string), IMvxTargetBindingFactory> _lookup = new Dictionary<(Type, string), IMvxTargetBindingFactory>();
        public IEnumerable<MvxTypeAndNamePair> SupportedTypes => _lookup.Keys.Select(k => new MvxTypeAndNamePair(k.Item1, k.Item2));
        public void AddOrOverwrite(Type type, string name, IMvxTargetBindingFactory factory) { lock (_lookup) _lookup[(type, name)] = factory; }
        public void AddOrOverwrite(IMvxTargetBindingFactory factory) { foreach (var p in factory.SupportedTypes) AddOrOverwrite(p.Type, p.Name, factory); }
        public IMvxTargetBinding CreateBinding(object target, string targetName) => TryCreateBinding(target, targetName, out var b) ? b : null;
        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName)) return false;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                IMvxTargetBindingFactory f;
                lock (_lookup) _lookup.TryGetValue((t, targetName), out f);
                if (f != null) { binding = f.CreateBinding(target, targetName); if (binding != null) return true; }
            }
            foreach (var iface in target.GetType().GetInterfaces())
            {
                IMvxTargetBindingFactory f;
                lock (_lookup) _lookup.TryGetValue((iface, targetName), out f);
                if (f != null) { binding = f.CreateBinding(target, targetName); if (binding != null) return true; }
            }
            var ev = target.GetType().GetEvent(targetName, BindingFlags.Public | BindingFlags.Instance);
            if (ev != null && (ev.EventHandlerType == typeof(EventHandler) || (ev.EventHandlerType.IsGenericType && ev.EventHandlerType.GetGenericTypeDefinition() == typeof(EventHandler<>))))
            {
                binding = new MvxEventHandlerEventInfoTargetBinding(target, ev);
                return true;
            }
            var prop = FindProperty(target.GetType(), targetName);
            if (prop != null && prop.CanWrite) { binding = new MvxPropertyInfoTargetBinding(target, prop); return true; }
            return false;
        }
        static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TView, IMvxTargetBinding> creator) where TView : class
            => registry.AddOrOverwrite(new MvxCustomBindingFactory<TView>(customName, creator));
    }
}

namespace MvvmCross.Binding.Binders
{
    public interface IMvxNamedInstanceRegistry<T>
    {
        void AddOrOverwrite(string name, T instance);
    }
    public interface IMvxNamedInstanceLookup<T>
    {
        T Find(string name);
    }

    public class MvxNamedInstanceRegistry<T> : IMvxNamedInstanceRegistry<T>, IMvxNamedInstanceLookup<T> where T : class
    {
        readonly Dictionary<string, T> _items = new Dictionary<string, T>();
        public void AddOrOverwrite(string name, T instance) { lock (_items) _items[name] = instance; }
        public T Find(string name) { if (name == null) return null; lock (_items) return _items.TryGetValue(name, out var v) ? v : null; }
    }

    public interface IMvxValueConverterRegistry : IMvxNamedInstanceRegistry<IMvxValueConverter> { }
    public interface IMvxValueConverterLookup : IMvxNamedInstanceLookup<IMvxValueConverter> { }
    public class MvxValueConverterRegistry : MvxNamedInstanceRegistry<IMvxValueConverter>, IMvxValueConverterRegistry, IMvxValueConverterLookup { }

    public interface IMvxBindingNameRegistry
    {
        void AddOrOverwrite(Type type, string name);
    }
    public interface IMvxBindingNameLookup
    {
        string DefaultFor(Type type);
    }

    /// <summary>The default target name per view type (TextView: Text, Button: Click, CompoundButton: Checked...).</summary>
    public class MvxBindingNameRegistry : IMvxBindingNameRegistry, IMvxBindingNameLookup
    {
        readonly Dictionary<Type, string> _names = new Dictionary<Type, string>();
        public void AddOrOverwrite(Type type, string name) { lock (_names) _names[type] = name; }
        public string DefaultFor(Type type)
        {
            for (var t = type; t != null; t = t.BaseType) lock (_names) if (_names.TryGetValue(t, out var n)) return n;
            return null;
        }
    }

    public static class MvxRegistryFillerExtensions
    {
        /// <summary>
        /// Adds every concrete public type of the assemblies that implements T, under its name without its role suffix
        /// (FooValueConverter and FooConverter become "Foo", FooValueCombiner becomes "Foo").
        /// </summary>
        public static void Fill<T>(this IMvxNamedInstanceRegistry<T> registry, IEnumerable<Assembly> assemblies) where T : class
        {
            foreach (var a in assemblies ?? Enumerable.Empty<Assembly>()) Fill(registry, a);
        }
        public static void Fill<T>(this IMvxNamedInstanceRegistry<T> registry, Assembly assembly) where T : class
        {
            Type[] types;
            try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var t in types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(T).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null))
            {
                T instance;
                try { instance = (T)Activator.CreateInstance(t); } catch (Exception) { continue; }
                registry.AddOrOverwrite(NameFor(t.Name), instance);
            }
        }
        public static void Fill<T>(this IMvxNamedInstanceRegistry<T> registry, Type type) where T : class
        {
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => typeof(T).IsAssignableFrom(f.FieldType)))
                registry.AddOrOverwrite(f.Name, (T)f.GetValue(null));
        }
        static string NameFor(string typeName)
        {
            if (typeName.StartsWith("Mvx") && typeName.Length > 3) typeName = typeName.Substring(3);
            foreach (var suffix in new[] { "ValueConverter", "Converter", "ValueCombiner", "Combiner" })
                if (typeName.EndsWith(suffix) && typeName.Length > suffix.Length) return typeName.Substring(0, typeName.Length - suffix.Length);
            return typeName;
        }
    }
}

namespace MvvmCross.Binding.Combiners
{
    public interface IMvxValueCombiner
    {
        Type SourceType(IEnumerable<object> steps);
        bool TryGetValue(IEnumerable<object> steps, out object value);
    }
    public abstract class MvxValueCombiner : IMvxValueCombiner
    {
        public virtual Type SourceType(IEnumerable<object> steps) => typeof(object);
        public abstract bool TryGetValue(IEnumerable<object> steps, out object value);
    }
    public interface IMvxValueCombinerRegistry : MvvmCross.Binding.Binders.IMvxNamedInstanceRegistry<IMvxValueCombiner> { }
    public class MvxValueCombinerRegistry : MvvmCross.Binding.Binders.MvxNamedInstanceRegistry<IMvxValueCombiner>, IMvxValueCombinerRegistry { }
}

namespace MvvmCross.Binding.ExtensionMethods
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable == null) return 0;
            if (enumerable is ICollection c) return c.Count;
            int n = 0; foreach (var _ in enumerable) n++; return n;
        }
        public static int GetPosition(this IEnumerable items, object item)
        {
            if (items == null) return -1;
            if (items is IList list) return list.IndexOf(item);
            int i = 0; foreach (var x in items) { if (Equals(x, item)) return i; i++; }
            return -1;
        }
        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items == null) return null;
            if (items is IList list) return list[position];
            int i = 0; foreach (var x in items) { if (i == position) return x; i++; }
            throw new ArgumentOutOfRangeException(nameof(position));
        }
        public static bool Any(this IEnumerable items) => items != null && items.GetEnumerator().MoveNext();
    }

    /// <summary>
    /// This class is empty in this stub, while MvvmCross's class of this name carries property
    /// helper methods.
    /// </summary>
    public static class MvxPropertyInfoExtensions
    {
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;
        IMvxBindingContext Init(object dataContext, object firstBindingKey, IEnumerable<MvxBindingDescription> firstBindingValue);
        void DelayBind(Action action);
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void RegisterBindingsWithClearKey(object clearKey, IEnumerable<KeyValuePair<object, IMvxUpdateableBinding>> bindings);
        void RegisterBindingWithClearKey(object clearKey, IMvxUpdateableBinding binding);
        void ClearBindings(object clearKey);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public string SourcePath { get; set; }
        public IMvxValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object FallbackValue { get; set; }
        public MvxBindingMode Mode { get; set; }
    }

    /// <summary>Keeps a context's bindings by clear key; re-points them all when its DataContext changes.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<Action> _delayedActions = new List<Action>();
        readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        object _dataContext;
        public MvxBindingContext() { }
        public MvxBindingContext(object dataContext) { _dataContext = dataContext; }
        public event EventHandler DataContextChanged;
        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value)) return;
                _dataContext = value;
                OnDataContextChange();
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        protected virtual void OnDataContextChange()
        {
            if (_dataContext != null && _delayedActions.Count > 0)
            {
                var actions = _delayedActions.ToArray();
                _delayedActions.Clear();
                foreach (var a in actions) a();
            }
            foreach (var b in _bindings.ToArray()) b.Value.DataContext = _dataContext;
        }
        public IMvxBindingContext Init(object dataContext, object firstBindingKey, IEnumerable<MvxBindingDescription> firstBindingValue)
        {
            DataContext = dataContext;
            foreach (var d in firstBindingValue ?? Enumerable.Empty<MvxBindingDescription>())
            {
                var b = MvxFullBinding.Create(firstBindingKey, d);
                if (b != null) { b.DataContext = _dataContext; RegisterBinding(firstBindingKey, b); }
            }
            return this;
        }
        public void DelayBind(Action action)
        {
            if (_dataContext != null) action();
            else _delayedActions.Add(action);
        }
        public void RegisterBinding(object target, IMvxUpdateableBinding binding) => _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
        public void RegisterBindingWithClearKey(object clearKey, IMvxUpdateableBinding binding) => _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(clearKey, binding));
        public void RegisterBindingsWithClearKey(object clearKey, IEnumerable<KeyValuePair<object, IMvxUpdateableBinding>> bindings)
        {
            foreach (var b in bindings) _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(clearKey, b.Value));
        }
        public void ClearBindings(object clearKey)
        {
            foreach (var b in _bindings.Where(b => Equals(b.Key, clearKey)).ToArray()) { b.Value.Dispose(); _bindings.Remove(b); }
        }
        public void ClearAllBindings()
        {
            foreach (var b in _bindings.ToArray()) b.Value.Dispose();
            _bindings.Clear();
            _delayedActions.Clear();
        }
        public IEnumerable<IMvxUpdateableBinding> Bindings => _bindings.Select(b => b.Value).ToArray();
    }

    /// <summary>One binding: watches the source path on the data context and feeds the target; two-way targets feed back.</summary>
    public sealed class MvxFullBinding : IMvxUpdateableBinding
    {
        readonly object _target;
        readonly string _sourcePath;
        readonly IMvxValueConverter _converter;
        readonly object _converterParameter;
        readonly object _fallback;
        readonly MvxBindingMode _mode;
        readonly IMvxTargetBinding _targetBinding;
        readonly List<(INotifyPropertyChanged, PropertyChangedEventHandler)> _subscriptions = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        object _dataContext;
        bool _disposed;

        MvxFullBinding(object target, IMvxTargetBinding targetBinding, MvxBindingDescription d)
        {
            _target = target; _targetBinding = targetBinding; _sourcePath = d.SourcePath ?? string.Empty;
            _converter = d.Converter; _converterParameter = d.ConverterParameter; _fallback = d.FallbackValue;
            _mode = d.Mode == MvxBindingMode.Default ? targetBinding.DefaultMode : d.Mode;
            if (_mode == MvxBindingMode.Default) _mode = MvxBindingMode.OneWay;
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _targetBinding.SubscribeToEvents();
                _targetBinding.ValueChanged += OnTargetValueChanged;
            }
        }

        public static MvxFullBinding Create(object target, MvxBindingDescription description)
        {
            if (target == null) return null;
            IMvxTargetBindingFactoryRegistry registry;
            if (!Mvx.TryResolve(out registry)) registry = new MvxTargetBindingFactoryRegistry();
            var name = description.TargetName;
            if (string.IsNullOrEmpty(name))
            {
                MvvmCross.Binding.Binders.IMvxBindingNameLookup names;
                name = Mvx.TryResolve(out names) ? names.DefaultFor(target.GetType()) : null;
            }
            if (!registry.TryCreateBinding(target, name, out var tb))
            {
                MvxBindingTrace.Warning("Unable to bind: target property {0} not found on {1}", name, target.GetType().Name);
                return null;
            }
            return new MvxFullBinding(target, tb, description);
        }


        public object DataContext
        {
            get => _dataContext;
            set { _dataContext = value; Resubscribe(); if (_mode != MvxBindingMode.OneWayToSource) UpdateTarget(); }
        }

        void Resubscribe()
        {
            foreach (var (o, h) in _subscriptions) o.PropertyChanged -= h;
            _subscriptions.Clear();
            if (_mode == MvxBindingMode.OneTime) return;
            var parts = SplitPath();
            object current = _dataContext;
            for (int i = 0; i < parts.Length && current != null; i++)
            {
                var part = parts[i];
                if (current is INotifyPropertyChanged npc)
                {
                    PropertyChangedEventHandler h = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == part)
                        {
                            Resubscribe();
                            if (_mode != MvxBindingMode.OneWayToSource) UpdateTarget();
                        }
                    };
                    npc.PropertyChanged += h;
                    _subscriptions.Add((npc, h));
                }
                current = ReadMember(current, part, out _);
            }
        }

        string[] SplitPath() => _sourcePath.Length == 0 ? new string[0] : _sourcePath.Split('.');

        static object ReadMember(object source, string name, out PropertyInfo property)
        {
            property = null;
            if (source == null) return null;
            var bracket = name.IndexOf('[');
            if (bracket >= 0)
            {
                var baseValue = bracket == 0 ? source : ReadMember(source, name.Substring(0, bracket), out _);
                var index = name.Substring(bracket + 1).TrimEnd(']');
                if (baseValue is IList list && int.TryParse(index, out var i)) return i < list.Count ? list[i] : null;
                if (baseValue is IDictionary dict) return dict.Contains(index) ? dict[index] : null;
                return null;
            }
            property = source.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                foreach (var t in source.GetType().GetInterfaces()) { property = t.GetProperty(name); if (property != null) break; }
            }
            return property?.GetValue(source);
        }

        bool TryReadSource(out object value)
        {
            value = _dataContext;
            foreach (var part in SplitPath())
            {
                if (value == null) return false;
                value = ReadMember(value, part, out var p);
                if (p == null && !part.Contains("[")) return false;
            }
            return true;
        }

        void UpdateTarget()
        {
            if (_disposed) return;
            object value;
            if (!TryReadSource(out value)) value = _fallback;
            if (_converter != null)
            {
                value = _converter.Convert(value, _targetBinding.TargetType, _converterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing) return;
                if (value == MvxBindingConstant.UnsetValue) value = _fallback;
            }
            try { _targetBinding.SetValue(value); }
            catch (Exception e) { MvxBindingTrace.Error("Problem seen during binding execution for {0} - problem {1}", _sourcePath, e); }
        }

        void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            var parts = SplitPath();
            if (parts.Length == 0) return;
            object owner = _dataContext;
            for (int i = 0; i < parts.Length - 1 && owner != null; i++) owner = ReadMember(owner, parts[i], out _);
            if (owner == null) return;
            var prop = owner.GetType().GetProperty(parts[parts.Length - 1], BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanWrite) return;
            var value = e.Value;
            if (_converter != null)
            {
                value = _converter.ConvertBack(value, prop.PropertyType, _converterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing || value == MvxBindingConstant.UnsetValue) return;
            }
            value = MvxBindingValueConversion.ConvertTo(value, prop.PropertyType);
            if (value == null && prop.PropertyType.IsValueType && Nullable.GetUnderlyingType(prop.PropertyType) == null) return;
            if (value != null && !prop.PropertyType.IsInstanceOfType(value)) return;
            prop.SetValue(owner, value);
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            foreach (var (o, h) in _subscriptions) o.PropertyChanged -= h;
            _subscriptions.Clear();
            _targetBinding.ValueChanged -= OnTargetValueChanged;
            _targetBinding.Dispose();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget view) where TOwningTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(view);
        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner contextOwner, TTarget target) where TTarget : class
            => new MvxFluentBindingDescription<TTarget>(contextOwner, target);
        public static void DelayBind(this IMvxBindingContextOwner owner, Action action) => owner.BindingContext.DelayBind(action);
        public static void ClearBindings(this IMvxBindingContextOwner owner, object target) => owner.BindingContext?.ClearBindings(target);
        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();
        public static object DataContext(this IMvxBindingContextOwner owner) => owner.BindingContext?.DataContext;
        public static void AddBinding(this IMvxBindingContextOwner owner, object target, IMvxUpdateableBinding binding, object clearKey = null)
        {
            if (clearKey == null) owner.BindingContext.RegisterBinding(target, binding);
            else owner.BindingContext.RegisterBindingWithClearKey(clearKey, binding);
        }
    }

    public abstract class MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        protected readonly IMvxBindingContextOwner Owner;
        protected readonly TTarget Target;
        protected readonly MvxBindingDescription Description = new MvxBindingDescription();
        object _clearKey;
        protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) { Owner = owner; Target = target; }
        protected static string PathOf(LambdaExpression expression)
        {
            var parts = new List<string>();
            Expression e = expression.Body;
            while (e != null)
            {
                switch (e)
                {
                    case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked: e = u.Operand; continue;
                    case MemberExpression m: parts.Insert(0, m.Member.Name); e = m.Expression; continue;
                    case MethodCallExpression c when c.Method.Name == "get_Item" && c.Arguments.Count == 1:
                        var arg = Expression.Lambda(c.Arguments[0]).Compile().DynamicInvoke();
                        parts.Insert(0, "[" + arg + "]"); e = c.Object; continue;
                    case ParameterExpression _: e = null; continue;
                    default: throw new ArgumentException("Property expression must be of the form 'x => x.SomeProperty.SomeOtherProperty'");
                }
            }
            return string.Join(".", parts).Replace(".[", "[");
        }
        protected void SetFor(string targetName) => Description.TargetName = targetName;
        protected void SetTo(string sourcePath) => Description.SourcePath = sourcePath;
        protected void SetMode(MvxBindingMode mode) => Description.Mode = mode;
        protected void SetConverter(IMvxValueConverter converter, object parameter) { Description.Converter = converter; Description.ConverterParameter = parameter; }
        protected void SetConverter(string converterName, object parameter)
        {
            MvvmCross.Binding.Binders.IMvxValueConverterLookup lookup;
            var converter = Mvx.TryResolve(out lookup) ? lookup.Find(converterName) : null;
            if (converter == null) MvxBindingTrace.Warning("Could not find named converter {0}", converterName);
            SetConverter(converter, parameter);
        }
        protected void SetFallback(object fallback) => Description.FallbackValue = fallback;
        protected void SetClearKey(object key) => _clearKey = key;
        public void Apply()
        {
            var binding = MvxFullBinding.Create(Target, Description);
            if (binding == null) return;
            if (Owner.BindingContext == null) Owner.BindingContext = new MvxBindingContext();
            binding.DataContext = Owner.BindingContext.DataContext;
            if (_clearKey != null) Owner.BindingContext.RegisterBindingWithClearKey(_clearKey, binding);
            else Owner.BindingContext.RegisterBinding(Target, binding);
        }
    }

    public class MvxFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) : base(owner, target) { }
        public MvxFluentBindingDescription<TTarget> For(string targetPropertyName) { SetFor(targetPropertyName); return this; }
        public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetPropertyPath) { SetFor(PathOf(targetPropertyPath)); return this; }
        public MvxFluentBindingDescription<TTarget> To(string sourcePropertyPath) { SetTo(sourcePropertyPath); return this; }
        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourceProperty) { SetTo(PathOf(sourceProperty)); return this; }
        public MvxFluentBindingDescription<TTarget> TwoWay() { SetMode(MvxBindingMode.TwoWay); return this; }
        public MvxFluentBindingDescription<TTarget> OneWay() { SetMode(MvxBindingMode.OneWay); return this; }
        public MvxFluentBindingDescription<TTarget> OneWayToSource() { SetMode(MvxBindingMode.OneWayToSource); return this; }
        public MvxFluentBindingDescription<TTarget> OneTime() { SetMode(MvxBindingMode.OneTime); return this; }
        public MvxFluentBindingDescription<TTarget> Mode(MvxBindingMode mode) { SetMode(mode); return this; }
        public MvxFluentBindingDescription<TTarget> WithConversion(string converterName, object converterParameter = null) { SetConverter(converterName, converterParameter); return this; }
        public MvxFluentBindingDescription<TTarget> WithConversion(IMvxValueConverter converter, object converterParameter = null) { SetConverter(converter, converterParameter); return this; }
        public MvxFluentBindingDescription<TTarget> WithConversion<TValueConverter>(object converterParameter = null) where TValueConverter : IMvxValueConverter, new() { SetConverter(new TValueConverter(), converterParameter); return this; }
        public MvxFluentBindingDescription<TTarget> WithClearBindingKey(object clearBindingKey) { SetClearKey(clearBindingKey); return this; }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) : base(owner, target) { }
        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName) { SetFor(targetPropertyName); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath) { SetFor(PathOf(targetPropertyPath)); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath) { SetTo(sourcePropertyPath); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) { SetTo(PathOf(sourceProperty)); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() { SetMode(MvxBindingMode.TwoWay); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> OneWay() { SetMode(MvxBindingMode.OneWay); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() { SetMode(MvxBindingMode.OneWayToSource); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> OneTime() { SetMode(MvxBindingMode.OneTime); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode) { SetMode(mode); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null) { SetConverter(converterName, converterParameter); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null) { SetConverter(converter, converterParameter); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null) where TValueConverter : IMvxValueConverter, new() { SetConverter(new TValueConverter(), converterParameter); return this; }
        public MvxFluentBindingDescription<TTarget, TSource> WithClearBindingKey(object clearBindingKey) { SetClearKey(clearBindingKey); return this; }
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly TOwningTarget _owner;
        readonly List<Action> _applies = new List<Action>();
        public MvxFluentBindingDescriptionSet(TOwningTarget owner) { _owner = owner; }
        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => Bind(_owner);
        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var d = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _applies.Add(d.Apply);
            return d;
        }
        public void Apply()
        {
            var applies = _applies.ToArray();
            _applies.Clear();
            foreach (var a in applies) a();
        }
    }
}
