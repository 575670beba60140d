/*
 * Plain settable holder that carries app update details from the configuration response to the
 * update dialog.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class AppUpdateConfigInfo
    {
        public string UpdateText { get; set; } 
        public bool IsUpdateAvailable { get; set; }
        public bool IsForcedUpdate { get; set; }
        public string AppStoreUrl { get; set; }
        public string LatestVersion { get; set; }
    }
}
