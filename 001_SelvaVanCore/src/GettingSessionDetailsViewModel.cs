/*
 * Tries to continue the current session when its access level is 1 or 2, and closes itself on
 * success. Each failed attempt is counted in _counter before Initialize calls itself again. After
 * two failures it navigates to the timed-out screen, sends MoveToTimeOutCloseHint and returns to
 * login.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core
{
	public class GettingSessionDetailsViewModel : BaseViewModel
	{
		public class MoveToTimeOutCloseHint : MvxClosePresentationHint
		{
			public MoveToTimeOutCloseHint(IMvxViewModel viewModelToClose)
				: base(viewModelToClose)
			{
			}
		}

		readonly ILoginService _loginService;

		/// <summary>
		/// Failed ContinueSession attempts so far. Initialize re-enters after each failure until
		/// this reaches 2.
		/// </summary>
		int _counter = 0;

		public GettingSessionDetailsViewModel(ILoginService loginService)
		{
			_loginService = loginService;
			Title = StringServices.LocalizedString("GettingSessionDetails");
		}

		public override async Task Initialize()
		{
			if ((int)Mvx.Resolve<ISessionRepository>().CurrentAccessLevel != 1 && (int)Mvx.Resolve<ISessionRepository>().CurrentAccessLevel != 2)
				return;

			if (_counter == 2)
			{
				await NavigateTo<SessionTimedOutViewModel>(null);
				await Task.Delay(10);
				// Carries this view model in the hint so the presenter can close it after the
				// timed-out screen is shown.
				ChangePresentation(new MoveToTimeOutCloseHint(this));
				Mvx.Resolve<TimeoutListenerService>().ReturnToLogin();
				return;
			}

			var responseDetails = await Load.Get().WithOptions(Load.ProxyOptions.DisabledUserAlert)
										  .Call(_ => _loginService.ContinueSession(_));

			if (responseDetails.IsSuccess && responseDetails.Value.Response)
			{
				await _navigationService.Close(this);
				return;
			}
			// Example: the first and second failures raise this to 1 and then 2, so the third
			// Initialize call takes the timeout branch and does not call the service again.
			_counter += 1;
			await Initialize();
		}
	}
}
