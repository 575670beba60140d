namespace SelvaVan.Core.Properties
{
    /// <summary>
    /// Fixed values the API sends: account status texts and the DMI mortgage vendor prefix.
    /// </summary>
    public static class AppResources
    {
        public static string CLOSED_ACCOUNT_STATUS => "Closed";
        public static string INACTIVE_ACCOUNT_STATUS => "Inactive";
        public static string DNB_PREFIX => "DMI";
    }
}
