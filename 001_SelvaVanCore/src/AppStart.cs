/*
 * Picks the first screen when the app starts. It first ensures balloons through the balloon
 * service, then resets stored state. On first launch it wipes secure storage and sets the
 * NotFirstLaunch flag. On later launches it clears all settings if IsRemberLogin is true but no
 * elevation token exists. It then opens the balance preview or the login screen.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.Services;
using SelvaVan.Core.Constants;
using SelvaVan.Core.ViewModels.Login;

namespace SelvaVan.Core
{
	public class AppStart : IMvxAppStart
	{
		public void Start(object hint = null)
		{
			Mvx.Resolve<IBalloonService>().EnsureBalloons();

			ISettings settings = Mvx.Resolve<ISettings>();
			ISecureStorageService secureService = Mvx.Resolve<ISecureStorageService>();

			// first launch
			if (!settings.Contains(SettingsKeys.NotFirstLaunch))
			{
				secureService.ClearAll();
				settings.AddOrUpdateValue(SettingsKeys.NotFirstLaunch, true);
			}
			else
			{
				if (settings.GetValue<bool>(SettingsKeys.IsRemberLogin) && !secureService.ElevationTokenExists)
				{
					// first login, but elevation didn't finish.
					settings.ClearAllValues();
				}
			}

			IMvxNavigationService navigator = Mvx.Resolve<IMvxNavigationService>();
			// A missing LastShutdown defaults to today, giving 0 days; a shutdown three days ago
			// gives 3.
			var sinceLastShutdown = DateTime.Today - settings.GetValue(SettingsKeys.LastShutdown, DateTime.Today);
			var daysSinceLastShutdown = sinceLastShutdown.Days;
			var skipLogin = settings.GetValue<bool>(SettingsKeys.BalancePreviewEnabled);
			// The preview needs both BalancePreviewEnabled and a gap of at most 7 days, so 8 days
			// falls through to login.
			if (skipLogin && daysSinceLastShutdown <= 7)
			{
				navigator.Navigate<BalancePreviewViewModel>();
			}
			else
			{
				navigator.Navigate<LoginViewModel>();
			}
		}
	}
}
