// Stand-in for the MvvmCross 5.x plugins the core uses (Messenger, Location, Json, Visibility, File).
// It does the work in plain .NET (Json through Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Messenger
{
    public enum MvxReference { Weak, Strong }
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            if (sender == null)
                throw new ArgumentNullException(nameof(sender));
            Sender = sender;
        }
        public object Sender { get; private set; }
    }
    public sealed class MvxSubscriptionToken : IDisposable
    {
        Action _disposeMe;
        // Kept only so that the objects live as long as the token.
        readonly object[] _dependentObjects;
        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }
        public Guid Id { get; private set; }
        public void Dispose()
        {
            var dispose = System.Threading.Interlocked.Exchange(ref _disposeMe, null);
            dispose?.Invoke();
        }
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

    /// <summary>Delivers each published message, synchronously, to every live subscriber of its exact type.
    /// Subscriptions are held strongly (whatever MvxReference says) until unsubscribed or their token is disposed.</summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        sealed class Subscription
        {
            public Guid Id;
            public string Tag;
            public Action<MvxMessage> Deliver;
        }

        readonly object _lock = new object();
        readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();

        /// <summary>
        /// The reference argument is ignored here, while in MvvmCross the default Weak holds the
        /// action only weakly, so a subscriber that gets garbage-collected stops receiving
        /// messages; here it keeps receiving until it is unsubscribed or its token is disposed.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return Add(deliveryAction, tag, deliver => deliver());
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return Add(deliveryAction, tag, deliver =>
            {
                MvvmCross.Platform.Core.IMvxMainThreadDispatcher dispatcher;
                if (Mvx.TryResolve(out dispatcher))
                    dispatcher.RequestMainThreadAction(deliver);
                else
                    deliver();
            });
        }

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            // Delivered on the publishing thread: simplest and deterministic.
            return Add(deliveryAction, tag, deliver => deliver());
        }

        MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, string tag, Action<Action> runner) where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                Tag = tag,
                Deliver = message => runner(() => deliveryAction((TMessage)message))
            };
            lock (_lock)
            {
                Dictionary<Guid, Subscription> forType;
                if (!_subscriptions.TryGetValue(typeof(TMessage), out forType))
                    _subscriptions[typeof(TMessage)] = forType = new Dictionary<Guid, Subscription>();
                forType[subscription.Id] = subscription;
            }
            return new MvxSubscriptionToken(subscription.Id, () => Remove(typeof(TMessage), subscription.Id), deliveryAction);
        }

        void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                Dictionary<Guid, Subscription> forType;
                if (_subscriptions.TryGetValue(messageType, out forType))
                {
                    forType.Remove(id);
                    if (forType.Count == 0)
                        _subscriptions.Remove(messageType);
                }
            }
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            if (mvxSubscriptionId == null)
                return;
            Remove(typeof(TMessage), mvxSubscriptionId.Id);
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage { return CountSubscriptionsFor<TMessage>() > 0; }

        public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            lock (_lock)
            {
                Dictionary<Guid, Subscription> forType;
                return _subscriptions.TryGetValue(typeof(TMessage), out forType) ? forType.Count : 0;
            }
        }

        public bool HasSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage
        {
            lock (_lock)
            {
                Dictionary<Guid, Subscription> forType;
                return _subscriptions.TryGetValue(typeof(TMessage), out forType) && forType.Values.Any(s => s.Tag == tag);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage { Publish(message, typeof(TMessage)); }

        public void Publish(MvxMessage message) { Publish(message, message?.GetType()); }

        public void Publish(MvxMessage message, Type messageType)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            List<Subscription> targets;
            lock (_lock)
            {
                Dictionary<Guid, Subscription> forType;
                if (!_subscriptions.TryGetValue(messageType, out forType))
                    return;
                targets = forType.Values.ToList();
            }
            foreach (var subscription in targets)
            {
                // A subscriber removed by an earlier delivery gets nothing.
                bool stillSubscribed;
                lock (_lock)
                {
                    Dictionary<Guid, Subscription> forType;
                    stillSubscribed = _subscriptions.TryGetValue(messageType, out forType) && forType.ContainsKey(subscription.Id);
                }
                if (stillSubscribed)
                    subscription.Deliver(message);
            }
        }

        /// <summary>
        /// This does nothing here, while in MvvmCross it removes subscriptions whose weakly held
        /// actions have been collected; that case cannot arise in this stub.
        /// </summary>
        public void RequestPurge(Type messageType) { }

        public void RequestPurgeAll() { }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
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
        public MvxGeoLocation() { Coordinates = new MvxCoordinates(); }
        public MvxCoordinates Coordinates { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
    public enum MvxLocationErrorCode { ServiceUnavailable, PermissionDenied, PositionUnavailable, Timeout }
    public class MvxLocationError
    {
        public MvxLocationError(MvxLocationErrorCode code) { Code = code; }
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
    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs() { }
        public MvxValueEventArgs(T value) { Value = value; }
        public T Value { get; }
    }

    /// <summary>The location plugin's own loader: the platform plugin registers the watcher.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();
        public void EnsureLoaded() { }
    }
}

namespace MvvmCross.Plugins.Json
{
    /// <summary>IMvxJsonConverter over Newtonsoft.Json.</summary>
    public class MvxJsonConverter : IMvxJsonConverter
    {
        public T DeserializeObject<T>(string inputText) { return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(inputText); }
        public string SerializeObject(object toSerialise) { return Newtonsoft.Json.JsonConvert.SerializeObject(toSerialise); }
        public object DeserializeObject(Type type, string inputText) { return Newtonsoft.Json.JsonConvert.DeserializeObject(inputText, type); }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
        }
    }
}

namespace MvvmCross.Plugins.Visibility
{
    /// <summary>True/non-empty/non-zero -> Visible, else Collapsed (Hidden when the parameter says "hidden").</summary>
    public class MvxVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsVisible(value) ? MvxVisibility.Visible : Hidden(parameter);
        }

        protected internal static MvxVisibility Hidden(object parameter)
        {
            return string.Equals(parameter as string, "hidden", StringComparison.OrdinalIgnoreCase) ? MvxVisibility.Hidden : MvxVisibility.Collapsed;
        }

        protected internal static bool IsVisible(object value)
        {
            switch (value)
            {
                case null: return false;
                case bool b: return b;
                case string s: return s.Length > 0;
                case System.Collections.ICollection c: return c.Count > 0;
                case int i: return i != 0;
                case long l: return l != 0;
                case double d: return d != 0;
                case decimal m: return m != 0;
                default: return true;
            }
        }
    }

    public class MvxInvertedVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return MvxVisibilityValueConverter.IsVisible(value) ? MvxVisibilityValueConverter.Hidden(parameter) : MvxVisibility.Visible;
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();
        public void EnsureLoaded() { }
    }
}

namespace MvvmCross.Plugins.File
{
    /// <summary>
    /// This interface is empty here, while the MvvmCross interface declares methods for reading and
    /// writing files and managing folders.
    /// </summary>
    public interface IMvxFileStore { }
}
