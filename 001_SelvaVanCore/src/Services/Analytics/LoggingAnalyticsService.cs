/*
 * Implements the analytics interface by writing events, screen views and user IDs as text to the
 * console.
 */
namespace SelvaVan.Core.Services.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class LoggingAnalyticsService : IAnalyticsService
    {
        public void SendEvent(string Category, string Action, string Label = null, Dictionary<string, string> parametersOverride = null)
        {
            string str = string.Empty;

            // A passed dictionary is modified in place, gaining Category and Label entries; it
            // must not already hold either key, since Add throws on duplicates.
            if (parametersOverride != null)
                parametersOverride.Add(nameof(Category), Category);
            else
                parametersOverride = new Dictionary<string, string> { { nameof(Category), Category } };

            if (Label != null)
                parametersOverride.Add(nameof(Label), Label);

            // Each entry becomes "Key: Value", one per line, printed after the Action line.
            IEnumerable<string> kvp = parametersOverride.Select(pair => $"{pair.Key}: {pair.Value}");

            str = string.Join(System.Environment.NewLine, kvp);

            System.Console.WriteLine("SEND EVENT\nACTION: " + Action + "\n" + str);
        }

        public void SendScreenName(string ScreenName, string ContentGrouping)
        {
            System.Console.WriteLine("SEND SCREENVIEW\nSCREENNAME:" + ScreenName + "\nCONTENTGROUPING: " + ContentGrouping);
        }

        public void SetUserID(string id)
        {
            System.Console.WriteLine("SET USERID\nUSERID: " + id);
        }
    }
}
