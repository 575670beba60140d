using System;
using System.Net;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using Refit;

namespace SelvaVan.Core.Utilities
{
	public static partial class Load
	{
		private sealed partial class Proxy<TResponse>
		{
			/// <summary>
			/// Runs the call once: without a network it fails at once; otherwise the loadable shows
			/// loading while the call runs, the session timer is refreshed, the unread message count
			/// is taken from a response the server has just sent, a 503 opens system maintenance, and
			/// an error is shown to the user when the options allow it.
			/// </summary>
			public async Task<Result<TResponse>> Invoke()
			{
				if (!_networkService.IsNetworkAvailable)
				{
					var offlineMessage = StringServices.LocalizedString("NoInternetMsg");
					if (Options.UserAlertEnabled)
					{
						_alertService.Alert(StringServices.LocalizedString("NoInternet"), offlineMessage);
					}
					return Result<TResponse>.FromErrorMessage(offlineMessage);
				}

				var loadable = Options.LoadablePropertyDelegate;
				if (loadable != null)
				{
					loadable.IsLoading = true;
				}

				Result<TResponse> result;
				try
				{
					var call = Function();
					// A call answered before it is awaited (a repository's cached response, or a local
					// answer like SessionRepository.Validate) tells nothing new of the unread messages.
					var answeredBefore = call.IsCompleted;
					var response = await call;
					_timeoutService.ResetTimer();
					if (response != null && !answeredBefore)
					{
						_repo.LastMessageCount = response.UnreadMessageCount;
					}
					result = response.AddMessageError();
				}
				catch (OperationCanceledException)
				{
					return Result<TResponse>.Cancelled;
				}
				catch (ApiException exception)
				{
					if (exception.StatusCode == HttpStatusCode.ServiceUnavailable)
					{
						_systemMaintenanceService.ShowSystemMaintenance();
					}

					// The error body is the API's own response, so its messages and status reach
					// the caller through Value.
					TResponse response = null;
					try
					{
						response = await exception.GetContentAsAsync<TResponse>();
					}
					catch (Exception)
					{
					}
					if (response != null)
					{
						response.HttpStatusCode = (int)exception.StatusCode;
						response.IsError = true;
					}
					result = Result.From(response, response != null ? response.GetResponseErrorMessage() : DefaultInvalidRequestMessage, exception);
				}
				catch (Exception exception)
				{
					LogAggregateException(exception);
					result = Result<TResponse>.FromException(exception, DefaultInvalidRequestMessage);
				}
				finally
				{
					if (loadable != null)
					{
						loadable.IsLoading = false;
					}
				}

				if (result.IsError && Options.UserAlertEnabled)
				{
					_alertService.Alert(StringServices.LocalizedString("Error"), result.ErrorMessage);
				}
				return result;
			}
		}
	}
}
