/*
 * Fans each analytics call out to every child service in constructor order, so several analytics
 * back ends receive the same events, screen names and user id.
 */
using System.Collections.Generic;
namespace SelvaVan.Core.Services
{
    public class MultiplexingAnalyticsService : IAnalyticsService
    {
        private readonly IAnalyticsService[] _childServices;
        /// <summary>
        /// The params array is stored as given; with no arguments every call does nothing.
        /// </summary>
        public MultiplexingAnalyticsService(params IAnalyticsService[] childServices)
        {
            _childServices = childServices;
        }

        public void SendEvent(string Category, string Action, string Label = null, Dictionary<string, string> parametersOverride = null)
        {
            foreach (var analytics in _childServices) analytics.SendEvent(Category, Action, Label, parametersOverride);
        }

        public void SendScreenName(string ScreenName, string ContentGrouping)
        {
            foreach (var analytics in _childServices) analytics.SendScreenName(ScreenName, ContentGrouping);
        }
        public void SetUserID(string id)
        {
            foreach (var analytics in _childServices) analytics.SetUserID(id);
        }
    }
}
