/*
 * Sends analytics hits through a single Google Analytics tracker created in the constructor:
 * events built from a category, an action and an optional label, and screen views tagged with
 * content group 1.
 */
using System;
using System.Collections.Generic;
using Android.Gms.Analytics;
using Android.Gms.Analytics.HitBuilders;

using SelvaVan.Core.Services;
namespace SelvaVan.Droid
{
    public class AnalyticsService : IAnalyticsService
    {
        private readonly GoogleAnalytics _googleAnalytics;
        private readonly Tracker _tracker;
        public AnalyticsService()
        {
            _googleAnalytics = GoogleAnalytics.GetInstance(Android.App.Application.Context);
            // Hits are queued on the device and sent in batches every 10 seconds.
            _googleAnalytics.SetLocalDispatchPeriod(10);
            _tracker = _googleAnalytics.NewTracker("YOUR_GA_TRACKING_ID");


        }
        public void SendEvent(string Category, string Action, string Label = null, Dictionary<string, string> parametersOverride = null)
        {
            EventBuilder builder = new EventBuilder(Category, Action);
            // Only a null label is skipped; an empty string is still set on the event.
            if (Label != null)
            {
                builder.SetLabel(Label);
            }
            IDictionary<string, string> eventParams = builder.Build();
            _tracker.Send(eventParams);
        }
        public void SendScreenName(string ScreenName, string ContentGrouping)
        {
            _tracker.SetScreenName(ScreenName);
            // Set on the tracker, content group 1 also stays on later hits such as events, not
            // just this screen view.
            _tracker.Set("&cg1", ContentGrouping);
            var screenViewBuilder = new ScreenViewBuilder();
            screenViewBuilder.Set("&cg1", ContentGrouping);
            var screenParams = screenViewBuilder.Build();
            _tracker.Send(screenParams);
        }
        public void SetUserID(string id)
        {


        }

    }
}
