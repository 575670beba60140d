/*
 * Analytics contract: events carry a category, an action, an optional label and optional parameter
 * overrides; screens carry a name and a content grouping.
 */
using System;
using System.Collections.Generic;

namespace SelvaVan.Core.Services
{
    public interface IAnalyticsService
    {
        void SendEvent(string Category, string Action, string Label = null, Dictionary<string, string> parametersOverride = null);

        void SendScreenName(string ScreenName, string ContentGrouping);

        void SetUserID(string id);
    }
}
