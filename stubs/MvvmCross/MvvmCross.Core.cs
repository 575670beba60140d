// Stand-in for MvvmCross 5.x (MvvmCross.Core: view models, INPC, commands, collections, bundles,
// presentation hints, application/app start, view presenter/dispatcher, navigation service).
// It does the work in plain .NET.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Core
{
    static class MvxCoreNamespace { }
}

namespace MvvmCross.Core.Platform
{
    /// <summary>Turns an object's public readable properties into a name -> string dictionary, and back.</summary>
    public static class MvxSimplePropertyDictionaryExtensionMethods
    {
        public static IDictionary<string, string> ToSimplePropertyDictionary(this object input)
        {
            var result = new Dictionary<string, string>();
            if (input == null)
                return result;
            if (input is IDictionary<string, string> dictionary)
            {
                foreach (var pair in dictionary)
                    result[pair.Key] = pair.Value;
                return result;
            }
            foreach (var property in input.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                var value = property.GetValue(input);
                result[property.Name] = value == null ? null : System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return result;
        }

        public static T Read<T>(this IDictionary<string, string> data) where T : new()
        {
            return (T)data.Read(typeof(T));
        }

        public static object Read(this IDictionary<string, string> data, Type type)
        {
            var result = Activator.CreateInstance(type);
            if (data == null)
                return result;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                string text;
                if (!data.TryGetValue(property.Name, out text))
                    continue;
                property.SetValue(result, ConvertText(text, property.PropertyType));
            }
            return result;
        }

        public static void Write(this IDictionary<string, string> data, object toStore)
        {
            foreach (var pair in toStore.ToSimplePropertyDictionary())
                data[pair.Key] = pair.Value;
        }

        /// <summary>One value per parameter, read from the data by the parameter's name (its default when absent).</summary>
        public static IEnumerable<object> CreateArgumentList(this IDictionary<string, string> data, IEnumerable<ParameterInfo> requiredParameters, string debugText)
        {
            return requiredParameters.Select(p =>
            {
                string text;
                if (data != null && data.TryGetValue(p.Name, out text))
                    return ConvertText(text, p.ParameterType);
                return p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
            }).ToList();
        }

        static object ConvertText(string text, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (text == null)
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            var target = underlying ?? type;
            if (target == typeof(string))
                return text;
            if (target.IsEnum)
                return Enum.Parse(target, text, true);
            if (target == typeof(Guid))
                return Guid.Parse(text);
            if (target == typeof(DateTimeOffset))
                return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
            if (target == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }
    }
}

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        bool ShouldAlwaysRaiseInpcOnUserInterfaceThread();
        void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value);
        Task RaisePropertyChanged<T>(Expression<Func<T>> property);
        Task RaisePropertyChanged(string whichProperty);
        Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs);
    }
    public abstract class MvxMainThreadDispatchingObject
    {
        protected IMvxMainThreadDispatcher Dispatcher => Mvx.Resolve<IMvxMainThreadDispatcher>();

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            IMvxMainThreadDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
                dispatcher.RequestMainThreadAction(action, maskExceptions);
            else
                action();
        }
    }
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, IMvxNotifyPropertyChanged
    {
        bool _shouldAlwaysRaiseInpcOnUserInterfaceThread = true;

        public event PropertyChangedEventHandler PropertyChanged;
        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread() { return _shouldAlwaysRaiseInpcOnUserInterfaceThread; }
        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value) { _shouldAlwaysRaiseInpcOnUserInterfaceThread = value; }
        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            var member = body as MemberExpression ?? throw new ArgumentException("Expression must name a property: " + property, nameof(property));
            return RaisePropertyChanged(member.Member.Name);
        }
        public virtual Task RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string whichProperty = "")
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }
        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            if (InterceptRaisePropertyChanged(changedArgs) == MvxInpcInterceptionResult.DoNotRaisePropertyChanged)
                return Task.CompletedTask;
            var handler = PropertyChanged;
            if (handler == null)
                return Task.CompletedTask;
            if (ShouldAlwaysRaiseInpcOnUserInterfaceThread())
                InvokeOnMainThread(() => handler(this, changedArgs));
            else
                handler(this, changedArgs);
            return Task.CompletedTask;
        }
        public virtual Task RaiseAllPropertiesChanged()
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }
        protected virtual bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
        protected virtual MvxInpcInterceptionResult InterceptRaisePropertyChanged(PropertyChangedEventArgs changedArgs) { return MvxInpcInterceptionResult.NotIntercepted; }
    }
    public enum MvxInpcInterceptionResult { NotIntercepted, RaisePropertyChanged, DoNotRaisePropertyChanged }
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
        void Write(object toStore);
        T Read<T>() where T : new();
        object Read(Type type);
    }
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(new Dictionary<string, string>()) { }
        public MvxBundle(IDictionary<string, string> data) { Data = data ?? new Dictionary<string, string>(); }
        public IDictionary<string, string> Data { get; }
        public void Write(object toStore)
        {
            foreach (var pair in toStore.ToSimplePropertyDictionary())
                Data[pair.Key] = pair.Value;
        }
        public T Read<T>() where T : new() { return Data.Read<T>(); }
        public object Read(Type type) { return Data.Read(type); }
    }
    public interface IMvxInitializeFromBundle { void Init(IMvxBundle bundle); }
    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy();
        void Init(IMvxBundle parameters);
        void ReloadState(IMvxBundle state);
        void Start();
        void SaveState(IMvxBundle state);
        void Prepare();
        Task Initialize();
        MvxNotifyTask InitializeTask { get; set; }
    }
    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }
    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult> { }

    /// <summary>Watches a task and tells (through INPC) when it completes, faults or is cancelled.</summary>
    public class MvxNotifyTask : INotifyPropertyChanged
    {
        public MvxNotifyTask() : this(Task.CompletedTask) { }
        public MvxNotifyTask(Task task, Action<Exception> onException = null)
        {
            Task = task ?? Task.CompletedTask;
            TaskCompleted = Watch(onException);
        }
        public static MvxNotifyTask Create(Func<Task> asyncAction, Action<Exception> onException = null)
        {
            Task task;
            try { task = asyncAction(); }
            catch (Exception e) { task = Task.FromException(e); }
            return new MvxNotifyTask(task, onException);
        }
        /// <summary>
        /// The type has no Status property and Watch raises no Status change, unlike MvvmCross's
        /// MvxNotifyTask, which exposes the task's status and notifies it with the other state
        /// properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public Task Task { get; }
        public Task TaskCompleted { get; }
        public bool IsCompleted => Task.IsCompleted;
        public bool IsNotCompleted => !Task.IsCompleted;
        public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;
        public bool IsCanceled => Task.IsCanceled;
        public bool IsFaulted => Task.IsFaulted;
        public AggregateException Exception => Task.Exception;
        public Exception InnerException => Exception?.InnerException;
        public string ErrorMessage => InnerException?.Message;

        async Task Watch(Action<Exception> onException)
        {
            try { await Task; }
            catch (Exception e) { onException?.Invoke(e); }
            var handler = PropertyChanged;
            if (handler == null) return;
            handler(this, new PropertyChangedEventArgs(nameof(IsCompleted)));
            handler(this, new PropertyChangedEventArgs(nameof(IsNotCompleted)));
            if (Task.IsCanceled)
                handler(this, new PropertyChangedEventArgs(nameof(IsCanceled)));
            else if (Task.IsFaulted)
            {
                handler(this, new PropertyChangedEventArgs(nameof(IsFaulted)));
                handler(this, new PropertyChangedEventArgs(nameof(Exception)));
                handler(this, new PropertyChangedEventArgs(nameof(InnerException)));
                handler(this, new PropertyChangedEventArgs(nameof(ErrorMessage)));
            }
            else
                handler(this, new PropertyChangedEventArgs(nameof(IsSuccessfullyCompleted)));
        }
    }

    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        /// <summary>Builds the view model through the IoC, hands it its parameters (Init) and Start, then shows it.</summary>
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            var parameters = new MvxBundle(parameterValuesObject.ToSimplePropertyDictionary());
            // The view model is built, given Init and started right here, and the request carries
            // the instance. In MvvmCross the request carries only the type and the bundles, and
            // the view model is built and initialized later, when the view loads it; that step
            // also calls custom Init methods with named parameters, which here never run because
            // only Init(IMvxBundle) is called.
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(typeof(TViewModel));
            viewModel.Init(parameters);
            viewModel.Start();
            var request = new MvxViewModelInstanceRequest(viewModel)
            {
                ParameterValues = parameters.Data,
                PresentationValues = presentationBundle?.Data
            };
            return MvxViewDispatching.Show(request);
        }
        protected bool ChangePresentation(MvxPresentationHint hint) { return MvxViewDispatching.ChangePresentation(hint); }
        protected bool Close(IMvxViewModel viewModel) { return MvxViewDispatching.Close(viewModel); }
    }
    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        protected MvxViewModel() { }
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy() { }
        public void Init(IMvxBundle parameters) { InitFromBundle(parameters); }
        public void ReloadState(IMvxBundle state) { ReloadFromBundle(state); }
        public virtual void Start() { }
        public void SaveState(IMvxBundle state) { SaveStateToBundle(state); }
        public virtual void Prepare() { }
        public virtual Task Initialize() { return Task.CompletedTask; }
        public MvxNotifyTask InitializeTask { get; set; }
        protected virtual void InitFromBundle(IMvxBundle parameters) { }
        protected virtual void ReloadFromBundle(IMvxBundle state) { }
        protected virtual void SaveStateToBundle(IMvxBundle bundle) { }
    }
    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }
    public abstract class MvxViewModelResult<TResult> : MvxViewModel, IMvxViewModelResult<TResult>
    {
        /// <summary>
        /// ViewDestroy is not overridden here, so destroying the view leaves the awaiting caller's
        /// task pending unless Close is called; MvvmCross's result view model cancels a
        /// still-pending CloseCompletionSource when its view is destroyed.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
    public abstract class MvxViewModel<TParameter, TResult> : MvxViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);
    }
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }
    public interface IMvxCommand<T> : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }
    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
        void Cancel();
    }
    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
        void Cancel();
    }
    public class MvxCommandBase
    {
        /// <summary>
        /// An ordinary event that holds its handlers strongly and fires on the calling thread;
        /// MvvmCross's commands by default keep CanExecuteChanged subscribers through weak
        /// references, so a subscribed view does not keep itself alive through the command.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        internal static T CastParameter<T>(object parameter)
        {
            if (parameter == null)
                return default(T);
            if (parameter is T typed)
                return typed;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum && parameter is string name)
                return (T)Enum.Parse(target, name, true);
            return (T)System.Convert.ChangeType(parameter, target, CultureInfo.InvariantCulture);
        }
    }
    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;
        public MvxCommand(Action execute) : this(execute, null) { }
        public MvxCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }
        public bool CanExecute(object parameter) { return _canExecute == null || _canExecute(); }
        public bool CanExecute() { return CanExecute(null); }
        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }
        public void Execute() { Execute(null); }
    }
    public class MvxCommand<T> : MvxCommandBase, IMvxCommand, IMvxCommand<T>
    {
        readonly Action<T> _execute;
        readonly Func<T, bool> _canExecute;
        public MvxCommand(Action<T> execute) : this(execute, null) { }
        public MvxCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }
        public bool CanExecute(object parameter) { return CanExecute(CastParameter<T>(parameter)); }
        public bool CanExecute() { return CanExecute(default(T)); }
        public bool CanExecute(T parameter) { return _canExecute == null || _canExecute(parameter); }
        public void Execute(object parameter) { Execute(CastParameter<T>(parameter)); }
        public void Execute() { Execute(default(T)); }
        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
                _execute(parameter);
        }
    }
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        readonly object _syncRoot = new object();
        readonly bool _allowConcurrentExecutions;
        CancellationTokenSource _cancellationTokenSource;
        int _concurrentExecutions;

        protected MvxAsyncCommandBase() : this(false) { }

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool CanExecute(object parameter)
        {
            if (!_allowConcurrentExecutions && IsRunning)
                return false;
            return CanExecuteImpl(parameter);
        }
        public bool CanExecute() { return CanExecute(null); }
        /// <summary>Starts the command; a failure surfaces through the returned task (logged, never crashing the process).</summary>
        public void Execute(object parameter)
        {
            var task = ExecuteAsyncImpl(parameter, true);
            task.ContinueWith(t => Mvx.Error("Exception in async command {0}: {1}", GetType().Name, t.Exception?.InnerException),
                CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.Default);
        }
        public void Execute() { Execute(null); }
        public void Cancel()
        {
            lock (_syncRoot)
                _cancellationTokenSource?.Cancel();
        }
        public bool IsRunning;

        protected abstract bool CanExecuteImpl(object parameter);
        protected abstract Task ExecuteAsyncImpl(object parameter, CancellationToken cancellationToken);

        protected async Task ExecuteAsyncImpl(object parameter, bool checkCanExecute)
        {
            if (checkCanExecute && !CanExecute(parameter))
                return;
            CancellationToken token;
            lock (_syncRoot)
            {
                if (!_allowConcurrentExecutions && _concurrentExecutions > 0)
                    return;
                _concurrentExecutions++;
                if (_cancellationTokenSource == null)
                    _cancellationTokenSource = new CancellationTokenSource();
                token = _cancellationTokenSource.Token;
                IsRunning = true;
            }
            RaiseCanExecuteChanged();
            try
            {
                await ExecuteAsyncImpl(parameter, token).ConfigureAwait(true);
            }
            finally
            {
                lock (_syncRoot)
                {
                    _concurrentExecutions--;
                    if (_concurrentExecutions == 0)
                    {
                        IsRunning = false;
                        _cancellationTokenSource?.Dispose();
                        _cancellationTokenSource = null;
                    }
                }
                RaiseCanExecuteChanged();
            }
        }
    }
    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        readonly Func<CancellationToken, Task> _execute;
        readonly Func<bool> _canExecute;
        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(WithoutToken(execute), canExecute, allowConcurrentExecutions) { }
        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }
        static Func<CancellationToken, Task> WithoutToken(Func<Task> execute)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            return _ => execute();
        }
        public Task ExecuteAsync(object parameter = null) { return ExecuteAsyncImpl(parameter, false); }
        protected override bool CanExecuteImpl(object parameter) { return _canExecute == null || _canExecute(); }
        protected override Task ExecuteAsyncImpl(object parameter, CancellationToken cancellationToken) { return _execute(cancellationToken) ?? Task.CompletedTask; }
    }
    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>, IMvxCommand
    {
        readonly Func<T, CancellationToken, Task> _execute;
        readonly Func<T, bool> _canExecute;
        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(WithoutToken(execute), canExecute, allowConcurrentExecutions) { }
        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }
        static Func<T, CancellationToken, Task> WithoutToken(Func<T, Task> execute)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            return (p, _) => execute(p);
        }
        public Task ExecuteAsync(T parameter) { return ExecuteAsyncImpl(parameter, false); }
        public bool CanExecute(T parameter) { return CanExecute((object)parameter); }
        public void Execute(T parameter) { Execute((object)parameter); }
        protected override bool CanExecuteImpl(object parameter) { return _canExecute == null || _canExecute(CastParameter<T>(parameter)); }
        protected override Task ExecuteAsyncImpl(object parameter, CancellationToken cancellationToken) { return _execute(CastParameter<T>(parameter), cancellationToken) ?? Task.CompletedTask; }
    }
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        int _suppressCount;

        public MvxObservableCollection() { }
        public MvxObservableCollection(IEnumerable<T> items) : base(items) { }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!EventsAreSuppressed)
                base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!EventsAreSuppressed)
                base.OnPropertyChanged(e);
        }

        /// <summary>Runs a bulk change with events held back, then raises one Reset.</summary>
        void Bulk(Action change)
        {
            using (SuppressEvents())
                change();
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            Bulk(() =>
            {
                foreach (var item in items.ToList())
                    Items.Add(item);
            });
        }
        public void ReplaceWith(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            Bulk(() =>
            {
                var list = items.ToList();
                Items.Clear();
                foreach (var item in list)
                    Items.Add(item);
            });
        }
        public void RemoveItems(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            Bulk(() =>
            {
                foreach (var item in items.ToList())
                    Items.Remove(item);
            });
        }
        public void RemoveRange(int start, int count)
        {
            if (start < 0 || start > Count) throw new ArgumentOutOfRangeException(nameof(start));
            if (count < 0 || start + count > Count) throw new ArgumentOutOfRangeException(nameof(count));
            Bulk(() =>
            {
                for (var i = 0; i < count; i++)
                    Items.RemoveAt(start);
            });
        }
        /// <summary>Makes the collection hold exactly the given items, keeping the ones already present.</summary>
        public void SwitchTo(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            Bulk(() =>
            {
                var list = items.ToList();
                var keep = new HashSet<T>(list);
                for (var i = Items.Count - 1; i >= 0; i--)
                    if (!keep.Contains(Items[i]))
                        Items.RemoveAt(i);
                var present = new HashSet<T>(Items);
                foreach (var item in list)
                    if (present.Add(item))
                        Items.Add(item);
            });
        }
        public void Reset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        /// <summary>Holds back change events until the returned object is disposed, then raises one Reset.</summary>
        public IDisposable SuppressEvents()
        {
            Interlocked.Increment(ref _suppressCount);
            EventsAreSuppressed = true;
            return new Suppression(this);
        }
        public bool EventsAreSuppressed;

        sealed class Suppression : IDisposable
        {
            MvxObservableCollection<T> _owner;
            public Suppression(MvxObservableCollection<T> owner) { _owner = owner; }
            public void Dispose()
            {
                var owner = Interlocked.Exchange(ref _owner, null);
                if (owner == null)
                    return;
                if (Interlocked.Decrement(ref owner._suppressCount) == 0)
                {
                    owner.EventsAreSuppressed = false;
                    owner.Reset();
                }
            }
        }
    }
    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint() : this(new MvxBundle()) { }
        protected MvxPresentationHint(MvxBundle body) { Body = body ?? new MvxBundle(); }
        protected MvxPresentationHint(IDictionary<string, string> hints) : this(new MvxBundle(hints)) { }
        public MvxBundle Body { get; private set; }
    }
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose) { ViewModelToClose = viewModelToClose; }
        public IMvxViewModel ViewModelToClose { get; private set; }
    }

    /// <summary>Asks for a view model to be shown.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
            ParameterValues = new Dictionary<string, string>();
            PresentationValues = new Dictionary<string, string>();
        }
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
            PresentationValues = presentationBundle?.Data ?? new Dictionary<string, string>();
        }
        public Type ViewModelType { get; set; }
        public IDictionary<string, string> ParameterValues { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
        public static MvxViewModelRequest GetDefaultRequest(Type viewModelType) { return new MvxViewModelRequest(viewModelType); }
    }
    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest() { ViewModelType = typeof(TViewModel); }
        public MvxViewModelRequest(IMvxBundle parameterBundle, IMvxBundle presentationBundle = null)
            : base(typeof(TViewModel), parameterBundle, presentationBundle) { }
        public static MvxViewModelRequest GetDefaultRequest() { return new MvxViewModelRequest<TViewModel>(); }
    }
    /// <summary>A request that carries an already built view model.</summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(Type viewModelType) : base(viewModelType) { }
        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance) : base(viewModelInstance?.GetType())
        {
            ViewModelInstance = viewModelInstance;
        }
        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }
    /// <summary>An app start that navigates to one view model.</summary>
    public class MvxNavigationServiceAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public virtual void Start(object hint = null)
        {
            var navigation = Mvx.Resolve<IMvxNavigationService>();
            var task = hint == null ? navigation.Navigate<TViewModel>() : navigation.Navigate<object>(typeof(TViewModel), hint);
            task.GetAwaiter().GetResult();
        }
    }
    public interface IMvxApplication
    {
        void LoadPlugins(MvvmCross.Platform.Plugins.IMvxPluginManager pluginManager);
        void Initialize();
    }
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void LoadPlugins(MvvmCross.Platform.Plugins.IMvxPluginManager pluginManager) { }
        public virtual void Initialize() { }
        public virtual void InitializeLastChance() { }
        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel { RegisterAppStart(new MvxNavigationServiceAppStart<TViewModel>()); }
        protected void RegisterAppStart(IMvxAppStart appStart) { Mvx.RegisterSingleton(appStart); }
        protected void RegisterNavigationServiceAppStart<TViewModel>() where TViewModel : IMvxViewModel { RegisterAppStart<TViewModel>(); }
        protected virtual void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : IMvxAppStart
        {
            Mvx.LazyConstructAndRegisterSingleton<IMvxAppStart>(() => (IMvxAppStart)Mvx.IocConstruct(typeof(TMvxAppStart)));
        }
        /// <summary>MvvmCross uses this to register the assembly's types by convention; here every registration is explicit.</summary>
        protected void CreatableTypes() { }
    }
}

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void ChangePresentation(MvxPresentationHint hint);
        void Close(IMvxViewModel viewModel);
        void AddPresentationHintHandler<THint>(Func<THint, bool> action) where THint : MvxPresentationHint;
    }
    public interface IMvxViewDispatcher : IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
        bool ChangePresentation(MvxPresentationHint hint);
    }

    /// <summary>A presenter base that keeps hint handlers and runs the matching one on ChangePresentation.</summary>
    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        readonly Dictionary<Type, Func<MvxPresentationHint, bool>> _presentationHintHandlers = new Dictionary<Type, Func<MvxPresentationHint, bool>>();

        public abstract void Show(MvxViewModelRequest request);
        public abstract void ChangePresentation(MvxPresentationHint hint);
        public abstract void Close(IMvxViewModel viewModel);

        public void AddPresentationHintHandler<THint>(Func<THint, bool> action) where THint : MvxPresentationHint
        {
            _presentationHintHandlers[typeof(THint)] = hint => action((THint)hint);
        }

        /// <summary>Runs the handler registered for the hint's type; true when one handled it.</summary>
        protected bool HandlePresentationChange(MvxPresentationHint hint)
        {
            Func<MvxPresentationHint, bool> handler;
            return hint != null && _presentationHintHandlers.TryGetValue(hint.GetType(), out handler) && handler(hint);
        }
    }

    /// <summary>A dispatcher that runs on the calling thread and forwards to a presenter.</summary>
    public class MvxSimpleViewDispatcher : IMvxViewDispatcher
    {
        readonly IMvxViewPresenter _presenter;
        public MvxSimpleViewDispatcher(IMvxViewPresenter presenter) { _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter)); }
        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            return new MvxSynchronousMainThreadDispatcher().RequestMainThreadAction(action, maskExceptions);
        }
        public bool ShowViewModel(MvxViewModelRequest request) { return RequestMainThreadAction(() => _presenter.Show(request), false); }
        public bool ChangePresentation(MvxPresentationHint hint) { return RequestMainThreadAction(() => _presenter.ChangePresentation(hint), false); }
    }

    /// <summary>Finds, at call time, the registered dispatcher (or presenter) and hands it the request.</summary>
    public static class MvxViewDispatching
    {
        public static bool Show(MvxViewModelRequest request)
        {
            IMvxViewDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
                return dispatcher.ShowViewModel(request);
            Mvx.Resolve<IMvxViewPresenter>().Show(request);
            return true;
        }

        public static bool ChangePresentation(MvxPresentationHint hint)
        {
            IMvxViewDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
                return dispatcher.ChangePresentation(hint);
            Mvx.Resolve<IMvxViewPresenter>().ChangePresentation(hint);
            return true;
        }

        public static bool Close(IMvxViewModel viewModel)
        {
            IMvxViewPresenter presenter;
            if (Mvx.TryResolve(out presenter))
            {
                IMvxViewDispatcher dispatcher;
                if (Mvx.TryResolve(out dispatcher))
                    return dispatcher.RequestMainThreadAction(() => presenter.Close(viewModel), false);
                presenter.Close(viewModel);
                return true;
            }
            return ChangePresentation(new MvxClosePresentationHint(viewModel));
        }
    }
}

namespace MvvmCross.Core.Navigation
{
    /// <summary>
    /// Declares no BeforeNavigate, AfterNavigate, BeforeClose or AfterClose events; MvvmCross's
    /// navigation service raises these around each navigation and close.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null);
        Task Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null);
        Task<TResult> Navigate<TResult>(IMvxViewModelResult<TResult> viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task Navigate(Type viewModelType, IMvxBundle presentationBundle = null);
        Task Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null);
        Task Navigate(string path, IMvxBundle presentationBundle = null);
        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;
        Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModelResult<TResult>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task<bool> Close(IMvxViewModel viewModel);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> CanNavigate(string path);
    }

    /// <summary>Builds view models through the IoC, prepares and initializes them, and hands them to the view dispatcher.</summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        static IMvxViewModel Construct(Type viewModelType)
        {
            if (viewModelType == null)
                throw new ArgumentNullException(nameof(viewModelType));
            if (!typeof(IMvxViewModel).IsAssignableFrom(viewModelType))
                throw new MvxException("{0} is not a view model", viewModelType.FullName);
            return (IMvxViewModel)Mvx.IocConstruct(viewModelType);
        }

        /// <summary>MvvmCross 5's lifecycle before Prepare: every public Init method (an IMvxBundle one gets the
        /// parameters bundle, others their arguments from it; navigation carries none), then Start.</summary>
        static void InitAndStart(IMvxViewModel viewModel)
        {
            var bundle = new MvxBundle();
            foreach (var init in viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == nameof(IMvxViewModel.Init) && !m.IsAbstract && !m.IsGenericMethod))
            {
                var parameters = init.GetParameters();
                var arguments = parameters.Length == 1 && parameters[0].ParameterType == typeof(IMvxBundle)
                    ? new object[] { bundle }
                    : bundle.Data.CreateArgumentList(parameters, viewModel.GetType().Name).ToArray();
                try
                {
                    init.Invoke(viewModel, arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            viewModel.Start();
        }

        /// <summary>Starts Initialize, shows the view while it runs, and finishes when Initialize has.</summary>
        async Task Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var task = viewModel.Initialize() ?? Task.CompletedTask;
            viewModel.InitializeTask = new MvxNotifyTask(task);
            var request = new MvxViewModelInstanceRequest(viewModel)
            {
                PresentationValues = presentationBundle?.Data ?? new Dictionary<string, string>()
            };
            MvxViewDispatching.Show(request);
            await task;
        }

        async Task<TResult> ShowForResult<TResult>(IMvxViewModelResult<TResult> viewModel, IMvxBundle presentationBundle, CancellationToken cancellationToken)
        {
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewModel.CloseCompletionSource = completion;
            using (cancellationToken.Register(() => completion.TrySetCanceled(cancellationToken)))
            {
                await Show(viewModel, presentationBundle);
                var result = await completion.Task;
                return result == null ? default(TResult) : (TResult)result;
            }
        }

        public Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null)
        {
            InitAndStart(viewModel);
            viewModel.Prepare();
            return Show(viewModel, presentationBundle);
        }
        public Task Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null)
        {
            InitAndStart(viewModel);
            viewModel.Prepare();
            viewModel.Prepare(param);
            return Show(viewModel, presentationBundle);
        }
        public Task<TResult> Navigate<TResult>(IMvxViewModelResult<TResult> viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            InitAndStart(viewModel);
            viewModel.Prepare();
            return ShowForResult(viewModel, presentationBundle, cancellationToken);
        }
        public Task Navigate(Type viewModelType, IMvxBundle presentationBundle = null)
        {
            return Navigate(Construct(viewModelType), presentationBundle);
        }
        public Task Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null)
        {
            var viewModel = Construct(viewModelType);
            InitAndStart(viewModel);
            viewModel.Prepare();
            if (viewModel is IMvxViewModel<TParameter> withParameter)
                withParameter.Prepare(param);
            else
                PrepareByReflection(viewModel, param);
            return Show(viewModel, presentationBundle);
        }
        /// <summary>Calls the view model's Prepare(X) whose X accepts the given parameter (the parameter's static type may be wider).</summary>
        static void PrepareByReflection(IMvxViewModel viewModel, object param)
        {
            var prepare = viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == nameof(IMvxViewModel.Prepare) && m.GetParameters().Length == 1
                    && (param == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(param)));
            if (prepare == null)
                throw new MvxException("{0} takes no parameter of type {1}", viewModel.GetType().FullName, param?.GetType().FullName ?? "null");
            try
            {
                prepare.Invoke(viewModel, new[] { param });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
        /// <summary>Paths (URL routes) are not registered in this app: nothing to navigate to.</summary>
        public Task Navigate(string path, IMvxBundle presentationBundle = null)
        {
            return Task.FromException(new MvxException("No view model is registered for path {0}", path));
        }
        public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            return Navigate(Construct(typeof(TViewModel)), presentationBundle);
        }
        public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>
        {
            return Navigate((IMvxViewModel<TParameter>)Construct(typeof(TViewModel)), param, presentationBundle);
        }
        public Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModelResult<TResult>
        {
            return Navigate((IMvxViewModelResult<TResult>)Construct(typeof(TViewModel)), presentationBundle, cancellationToken);
        }
        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var viewModel = (IMvxViewModel<TParameter, TResult>)Construct(typeof(TViewModel));
            InitAndStart(viewModel);
            viewModel.Prepare();
            viewModel.Prepare(param);
            return ShowForResult(viewModel, presentationBundle, cancellationToken);
        }
        public Task<bool> Close(IMvxViewModel viewModel)
        {
            var closed = MvxViewDispatching.Close(viewModel);
            // A result view model closed without a result completes its caller with the default.
            CompleteResult(viewModel, null);
            return Task.FromResult(closed);
        }
        public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            var closed = MvxViewDispatching.Close(viewModel);
            viewModel.CloseCompletionSource?.TrySetResult(result);
            return Task.FromResult(closed);
        }
        static void CompleteResult(IMvxViewModel viewModel, object result)
        {
            var property = viewModel.GetType().GetProperty("CloseCompletionSource", BindingFlags.Public | BindingFlags.Instance);
            if (property?.GetValue(viewModel) is TaskCompletionSource<object> completion)
                completion.TrySetResult(result);
        }
        public Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            return Task.FromResult(MvxViewDispatching.ChangePresentation(hint));
        }
        /// <summary>
        /// Always false here; MvvmCross answers by matching the path against its registered routes.
        /// </summary>
        public Task<bool> CanNavigate(string path) { return Task.FromResult(false); }
    }
}
