namespace SelvaVan.Core.Services.Analytics
{
    using SelvaVan.Core.Constants;

    /// <summary>
    /// Help key and title key (English text) of the all-payees bill pay history filters screen.
    /// </summary>
    public static class AnalyticsConstants
    {
        public static class HelpScreenKeys
        {
            public const string BillPayAggregateKey = HelpSectionKeys.BillPay;
        }

        public static class ScreenTitles
        {
            public const string BillPayHistoryFilter = "Search Payments";
        }
    }

    /// <summary>
    /// Analytics screen names and content groupings of the bill pay workflows.
    /// </summary>
    public static class BillPayWorkFlow
    {
        public static class AddPayee
        {
            public const string ScreenName = AnalyticsKeys.BillPayPayeeSuccessScreenName;
            public const string Category = AnalyticsKeys.BillPayContentGrouping;
        }
    }
}
