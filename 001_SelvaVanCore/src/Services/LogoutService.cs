/*
 * Ends a user session at different depths, then raises TimeoutComplete to tell listeners the
 * teardown is done. Each public method first cancels pending work through the shared cancellation
 * controller. It then clears some mix of the cache, settings, secure storage and timeout state.
 * Logout always calls the server. Timeout and SignOff call it only when a signed-in access level
 * is active. ClearAndPrepareForLogin and ClearAll stay local.
 */
using System;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Platform;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Models;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.Services
{
	public class LogoutService : ILogoutService
	{
		readonly IInvalidateCacheService _cacheService;
		readonly ILoginService _loginService;
		readonly ISecureStorageService _storageService;
		readonly ISettings _settings;
		readonly ITimeoutService _timeoutService;
		readonly ITaskCancellationController _taskCancellationController;

		/// <summary>
		/// Raised last by every public method; after ConfigureAwait(false), handlers may run off
		/// the caller's synchronization context.
		/// </summary>
		public event Action TimeoutComplete;

		public LogoutService(IInvalidateCacheService cacheService,
		                     ILoginService loginService,
		                     ISecureStorageService storageService,
		                     ISettings settings,
		                     ITimeoutService timeoutService,
		                     ITaskCancellationController taskCancellationController)
		{
			_cacheService = cacheService;
			_loginService = loginService;
			_storageService = storageService;
			_settings = settings;
			_taskCancellationController = taskCancellationController;
			_timeoutService = timeoutService;
		}

		public async Task Logout()
		{
			_taskCancellationController.Cancel();

			var response = await Load
				.Get()
				.WithOptions(Load.ProxyOptions.DisabledUserAlert)
				.Call(_loginService.Logout)
				.ConfigureAwait(false);

			// This runs after the server call returns and also wipes settings and secure storage,
			// unlike Timeout.
			_cacheService.Invalidate();
			_settings.ClearAllValues(false);
			_timeoutService.ResetMaxTimeout();
			_storageService.ClearAll();

			TimeoutComplete?.Invoke();
		}

		public async Task Timeout()
		{
			_taskCancellationController.Cancel();

			var currentAccessLevel = Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;

			if (currentAccessLevel != AccessLevel.NONE && currentAccessLevel != AccessLevel.NOTU)
			{
				// The level is set to NONE before the await, so a second Timeout or SignOff during
				// the call sees NONE and skips another SignOut.
				Mvx.Resolve<ISessionRepository>().CurrentAccessLevel = AccessLevel.NONE;

				var response = await Load
					.Get()
					.WithOptions(Load.ProxyOptions.DisabledUserAlert)
					.Call(_loginService.SignOut)
					.ConfigureAwait(false);
			}

			// Settings and secure storage are kept here, unlike Logout and ClearAll.
			_cacheService.Invalidate();
			_timeoutService.StopTimer();
			_timeoutService.ResetMaxTimeout();

			TimeoutComplete?.Invoke();
		}

		public async Task SignOff()
		{
			_taskCancellationController.Cancel();

			var currentAccessLevel = Mvx.Resolve<ISessionRepository>().CurrentAccessLevel;

			// These are the same steps as Timeout, including the NONE/NOTU guard.
			if (currentAccessLevel != AccessLevel.NONE && currentAccessLevel != AccessLevel.NOTU)
			{
				Mvx.Resolve<ISessionRepository>().CurrentAccessLevel = AccessLevel.NONE;

				var response = await Load
					.Get()
					.WithOptions(Load.ProxyOptions.DisabledUserAlert)
					.Call(_loginService.SignOut)
					.ConfigureAwait(false);
			}

			_cacheService.Invalidate();
			_timeoutService.StopTimer();
			_timeoutService.ResetMaxTimeout();

			TimeoutComplete?.Invoke();
		}

		/// <summary>
		/// Stops the timer and drops the cache but keeps settings, storage and the max timeout.
		/// </summary>
		public void ClearAndPrepareForLogin()
		{
			_taskCancellationController.Cancel();

			_timeoutService.StopTimer();

			_cacheService.Invalidate();

			TimeoutComplete?.Invoke();
		}

		/// <summary>
		/// The same local wipe as Logout, without a server call; the timer is not stopped.
		/// </summary>
		public void ClearAll()
		{
			_taskCancellationController.Cancel();

			_timeoutService.ResetMaxTimeout();

			_cacheService.Invalidate();

			_settings.ClearAllValues(false);

			_storageService.ClearAll();

			TimeoutComplete?.Invoke();
		}
	}
}
