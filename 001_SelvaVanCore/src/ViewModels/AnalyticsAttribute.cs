/*
 * Declares an attribute that carries an optional screen name and content grouping as public
 * fields, each left null when not given.
 */
using System;

namespace SelvaVan.Core.ViewModels
{
    public class AnalyticsAttribute : Attribute
    {
        public string ScreenName;
        public string ContentGrouping;

        public AnalyticsAttribute(string ScreenName = null, string ContentGrouping = null)
        {
            this.ScreenName = ScreenName;
            this.ContentGrouping = ContentGrouping;
        }
    }
}
