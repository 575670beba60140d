// Stand-in for Visual Studio App Center's SDK (Microsoft.AppCenter, .Analytics, .Crashes): Start records the
// services, TrackEvent keeps the events in memory (Analytics.Tracked), crash reports are kept likewise.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }
        public static string AppSecret { get; private set; }
        public static readonly List<Type> StartedServices = new List<Type>();
        public static void Start(string appSecret, params Type[] services) { Configured = true; AppSecret = appSecret; lock (StartedServices) StartedServices.AddRange(services); }
        public static void Configure(string appSecret) { Configured = true; AppSecret = appSecret; }
        public static void SetUserId(string userId) => UserId = userId;
        public static string UserId { get; private set; }
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;
    }
    public enum LogLevel { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7, None = 99 }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string name, IDictionary<string, string> properties)> Tracked = new List<(string, IDictionary<string, string>)>();
        /// <summary>
        /// TrackEvent only appends to Tracked and checks nothing, whereas the real Analytics
        /// validates and truncates event names and properties and sends them to App Center.
        /// </summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) { lock (Tracked) Tracked.Add((name, properties)); }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static readonly List<(Exception exception, IDictionary<string, string> properties)> Tracked = new List<(Exception, IDictionary<string, string>)>();
    }
}
