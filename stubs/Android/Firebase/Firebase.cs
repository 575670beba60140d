// Stand-in for Firebase Analytics for Xamarin (Xamarin.Firebase.Analytics: Firebase.Analytics): logged events,
// the current screen and the user id are kept in memory (FirebaseAnalytics.Logged).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static FirebaseAnalytics _instance;
        public static FirebaseAnalytics GetInstance(Context context) => _instance ??= new FirebaseAnalytics();
        public readonly List<(string name, Bundle parameters)> Logged = new List<(string, Bundle)>();
        public string UserId { get; private set; }
        public string CurrentScreenName { get; private set; }
        public string CurrentScreenClass { get; private set; }
        public bool AnalyticsCollectionEnabled { get; private set; } = true;
        /// <summary>
        /// LogEvent only appends to Logged and checks nothing, whereas the real FirebaseAnalytics
        /// validates event names and parameters and uploads events in batches.
        /// </summary>
        public void LogEvent(string name, Bundle parameters) { lock (Logged) Logged.Add((name, parameters)); }
        public void SetUserId(string id) => UserId = id;
        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) { CurrentScreenName = screenName; CurrentScreenClass = screenClassOverride ?? activity?.GetType().Name; }
        public static class Event { public const string SelectContent = "select_content"; public const string Login = "login"; }
        public static class Param { public const string ItemId = "item_id"; public const string ContentType = "content_type"; }
    }
}
