using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        public static T Resolve<T>() where T : class { throw null; }
        public static bool CanResolve<T>() where T : class { throw null; }
        public static bool TryResolve<T>(out T resolved) where T : class { throw null; }
        public static T IocConstruct<T>() where T : class { throw null; }
        public static object IocConstruct(Type type) { throw null; }
        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class { }
        public static void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class { }
        public static void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom { throw null; }
        public static void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class { }
        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class { }
        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface { throw null; }
        public static void ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface { throw null; }
        public static void CallbackWhenRegistered<T>(Action<T> action) where T : class { }
        public static void CallbackWhenRegistered<T>(Action action) where T : class { }
        public static void Trace(string message, params object[] args) { }
        public static void Warning(string message, params object[] args) { }
        public static void Error(string message, params object[] args) { }
    }
}

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
    public static class MvxSingleton { }
}

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
    }
    public abstract class MvxValueConverter<TFrom> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        protected virtual object Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        protected virtual TFrom TypedConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
    }
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw null; }
        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) { throw null; }
    }
}

namespace MvvmCross.Platform.WeakSubscription
{
    public class MvxNotifyCollectionChangedEventSubscription : IDisposable
    {
        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> targetEventHandler) { }
        public void Dispose() { }
    }
    public class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> targetEventHandler) { }
        public void Dispose() { }
    }
    public class MvxNamedNotifyPropertyChangedEventSubscription<T> : IDisposable
    {
        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> targetEventHandler) { }
        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, string propertyName, EventHandler<PropertyChangedEventArgs> targetEventHandler) { }
        public void Dispose() { }
    }
    public class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable where TSource : class
    {
        public void Dispose() { }
    }
    public class MvxCanExecuteChangedEventSubscription : IDisposable
    {
        public MvxCanExecuteChangedEventSubscription(ICommand source, EventHandler<EventArgs> targetEventHandler) { }
        public void Dispose() { }
    }
    public static class MvxWeakSubscriptionExtensionMethods
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler) { throw null; }
        public static MvxNamedNotifyPropertyChangedEventSubscription<T> WeakSubscribe<T>(this INotifyPropertyChanged source, Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> eventHandler) { throw null; }
        public static MvxNamedNotifyPropertyChangedEventSubscription<object> WeakSubscribe(this INotifyPropertyChanged source, string property, EventHandler<PropertyChangedEventArgs> eventHandler) { throw null; }
        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler) { throw null; }
        public static MvxCanExecuteChangedEventSubscription WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler) { throw null; }
    }
}

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel { Diagnostic, Warning, Error }
    public static class MvxTrace
    {
        public static void Trace(string message, params object[] args) { }
        public static void Warning(string message, params object[] args) { }
        public static void Error(string message, params object[] args) { }
        public static void Trace(MvxTraceLevel level, string message, params object[] args) { }
    }
    public interface IMvxTrace { }
}

namespace MvvmCross.Platform.Logging
{
    public enum MvxLogLevel { Trace, Debug, Info, Warn, Error, Fatal }
    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }
    public static class MvxLogExtensions
    {
        public static void Error(this IMvxLog logger, string message, params object[] args) { }
        public static void Error(this IMvxLog logger, Exception exception, string message, params object[] args) { }
        public static void Warn(this IMvxLog logger, string message, params object[] args) { }
        public static void Info(this IMvxLog logger, string message, params object[] args) { }
        public static void Debug(this IMvxLog logger, string message, params object[] args) { }
        public static void Trace(this IMvxLog logger, string message, params object[] args) { }
    }
}

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginManager { }
}

namespace MvvmCross.Platform.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException() { }
        public MvxException(string message, params object[] args) { }
        public MvxException(Exception inner, string message, params object[] args) { }
    }
}

namespace MvvmCross.Platform.UI
{
    public class MvxColor { public MvxColor(int red, int green, int blue, int alpha = 255) { } }
    public enum MvxVisibility { Visible, Collapsed, Hidden }
}

namespace MvvmCross.Core
{
}

namespace MvvmCross.Core.Platform
{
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
        protected void InvokeOnMainThread(Action action, bool maskExceptions = true) { }
    }
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, IMvxNotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread() { throw null; }
        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value) { }
        public Task RaisePropertyChanged<T>(Expression<Func<T>> property) { throw null; }
        public virtual Task RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string whichProperty = "") { throw null; }
        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs) { throw null; }
        public virtual Task RaiseAllPropertiesChanged() { throw null; }
        protected virtual bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) { throw null; }
        protected virtual MvxInpcInterceptionResult InterceptRaisePropertyChanged(PropertyChangedEventArgs changedArgs) { throw null; }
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
        public MvxBundle() { }
        public MvxBundle(IDictionary<string, string> data) { }
        public IDictionary<string, string> Data { get; }
        public void Write(object toStore) { }
        public T Read<T>() where T : new() { throw null; }
        public object Read(Type type) { throw null; }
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
    public class MvxNotifyTask { }
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel { throw null; }
        protected bool ChangePresentation(MvxPresentationHint hint) { throw null; }
        protected bool Close(IMvxViewModel viewModel) { throw null; }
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
        public void Init(IMvxBundle parameters) { }
        public void ReloadState(IMvxBundle state) { }
        public virtual void Start() { }
        public void SaveState(IMvxBundle state) { }
        public virtual void Prepare() { }
        public virtual Task Initialize() { throw null; }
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
        public event EventHandler CanExecuteChanged;
        public void RaiseCanExecuteChanged() { }
    }
    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        public MvxCommand(Action execute) { }
        public MvxCommand(Action execute, Func<bool> canExecute) { }
        public bool CanExecute(object parameter) { throw null; }
        public bool CanExecute() { throw null; }
        public void Execute(object parameter) { }
        public void Execute() { }
    }
    public class MvxCommand<T> : MvxCommandBase, IMvxCommand, IMvxCommand<T>
    {
        public MvxCommand(Action<T> execute) { }
        public MvxCommand(Action<T> execute, Func<T, bool> canExecute) { }
        public bool CanExecute(object parameter) { throw null; }
        public bool CanExecute() { throw null; }
        public bool CanExecute(T parameter) { throw null; }
        public void Execute(object parameter) { }
        public void Execute() { }
        public void Execute(T parameter) { }
    }
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        public bool CanExecute(object parameter) { throw null; }
        public bool CanExecute() { throw null; }
        public void Execute(object parameter) { }
        public void Execute() { }
        public void Cancel() { }
        public bool IsRunning;
    }
    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false) { }
        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false) { }
        public Task ExecuteAsync(object parameter = null) { throw null; }
    }
    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>, IMvxCommand
    {
        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false) { }
        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false) { }
        public Task ExecuteAsync(T parameter) { throw null; }
        public bool CanExecute(T parameter) { throw null; }
        public void Execute(T parameter) { }
    }
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection() { }
        public MvxObservableCollection(IEnumerable<T> items) { }
        public void AddRange(IEnumerable<T> items) { }
        public void ReplaceWith(IEnumerable<T> items) { }
        public void RemoveItems(IEnumerable<T> items) { }
        public void RemoveRange(int start, int count) { }
        public void SwitchTo(IEnumerable<T> items) { }
        public void Reset() { }
        public IDisposable SuppressEvents() { throw null; }
        public bool EventsAreSuppressed;
    }
    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint() { }
        protected MvxPresentationHint(MvxBundle body) { }
        protected MvxPresentationHint(IDictionary<string, string> hints) { }
        public MvxBundle Body { get; private set; }
    }
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose) { }
        public IMvxViewModel ViewModelToClose { get; private set; }
    }
    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }
    public interface IMvxApplication { }
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void LoadPlugins(MvvmCross.Platform.Plugins.IMvxPluginManager pluginManager) { }
        public virtual void Initialize() { }
        public virtual void InitializeLastChance() { }
        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel { }
        protected void RegisterAppStart(IMvxAppStart appStart) { }
        protected void RegisterNavigationServiceAppStart<TViewModel>() where TViewModel : IMvxViewModel { }
        protected virtual void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : IMvxAppStart { }
        protected void CreatableTypes() { }
    }
}

namespace MvvmCross.Core.Navigation
{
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
}

namespace MvvmCross.Plugins.Messenger
{
    public enum MvxReference { Weak, Strong }
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender) { }
        public object Sender { get; private set; }
    }
    public sealed class MvxSubscriptionToken : IDisposable
    {
        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects) { }
        public Guid Id { get; private set; }
        public void Dispose() { }
    }
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;
        bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
        int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        void Publish(MvxMessage message);
        void Publish(MvxMessage message, Type messageType);
        void RequestPurge(Type messageType);
        void RequestPurgeAll();
    }
}

namespace MvvmCross.Plugins.Location
{
    public class MvxCoordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public double? Accuracy { get; set; }
        public double? AltitudeAccuracy { get; set; }
        public double? Heading { get; set; }
        public double? HeadingAccuracy { get; set; }
        public double? Speed { get; set; }
    }
    public class MvxGeoLocation
    {
        public MvxCoordinates Coordinates { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
    public enum MvxLocationErrorCode { ServiceUnavailable, PermissionDenied, PositionUnavailable, Timeout }
    public class MvxLocationError
    {
        public MvxLocationError(MvxLocationErrorCode code) { }
        public MvxLocationErrorCode Code { get; private set; }
    }
    public enum MvxLocationAccuracy { Fine, Coarse }
    public enum MvxLocationTrackingMode { Foreground, Background, Continuous }
    public enum MvxLocationPermission { Unknown, Denied, Granted }
    public class MvxLocationOptions
    {
        public MvxLocationAccuracy Accuracy { get; set; }
        public MvxLocationTrackingMode TrackingMode { get; set; }
        public TimeSpan TimeBetweenUpdates { get; set; }
        public int MovementThresholdInM { get; set; }
    }
    public interface IMvxLocationWatcher
    {
        void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error);
        void Stop();
        bool Started { get; }
        MvxGeoLocation CurrentLocation { get; }
        MvxGeoLocation LastSeenLocation { get; }
        event EventHandler<MvxValueEventArgs<MvxLocationPermission>> OnPermissionChanged;
    }
    public class MvxValueEventArgs<T> : EventArgs { public T Value { get; } }
}

namespace MvvmCross.Plugins.File
{
    public interface IMvxFileStore { }
}
