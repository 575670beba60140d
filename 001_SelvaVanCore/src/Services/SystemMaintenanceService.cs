/*
 * Pushes SystemMaintenanceViewModel onto the navigation stack, then sends analytics a screen name
 * of "System Maintenance - " followed by the platform, with "LaunchMessage" as the second
 * argument. The platform info, navigation and analytics services are each resolved from the Mvx
 * container on every call rather than injected.
 */
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Platform;
using SelvaVan.Core.Models;
using ModernHttpClient;
using System.Net.Http;
using SelvaVan.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services.API.Settings;
using SelvaVan.Core.Models.API;

namespace SelvaVan.Core.Services
{
    public class SystemMaintenanceService : MvvmCross.Core.ViewModels.MvxNavigatingObject, ISystemMaintenanceService
    {
        public void ShowSystemMaintenance()
        {
            var platformInfoService = Mvx.Resolve<IPlatformInfoService>();
            string name = "System Maintenance - " + platformInfoService.Platform;
            Mvx.Resolve<IMvxNavigationService>()
                .Navigate<SystemMaintenanceViewModel>(new Presentation() { NavigationStack = Presentation.NavigationStackValue.Push });

            var analytics = Mvx.Resolve<IAnalyticsService>();
            analytics.SendScreenName(name, "LaunchMessage");
        }
    }
}
