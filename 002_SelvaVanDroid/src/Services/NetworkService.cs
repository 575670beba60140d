/*
 * Reports network connectivity and raises NetworkAvailabilityChange once connectivity broadcasts
 * settle. A receiver is registered on the application context at construction. Each broadcast
 * restarts a 5-second delay, so a burst of broadcasts produces one event, 5 seconds after the last
 * one, carrying the availability read at that moment. A network that is still connecting counts as
 * available.
 */
using Android.Content;
using Android.Net;
using SelvaVan.Core.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;

namespace SelvaVan.Droid.Services
{
	public class NetworkService : INetworkService
	{
		private readonly Context _context;

		public NetworkService()
		{
			_context = Android.App.Application.Context;
			var filter = new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE");
			_context.RegisterReceiver(new NetworkChangedReceiver(this), filter);
		}

		public bool IsNetworkAvailable
		{
			get
			{
				var activeNetworkInfo = ((ConnectivityManager)_context.GetSystemService(Context.ConnectivityService))
					.ActiveNetworkInfo;
				return activeNetworkInfo != null && activeNetworkInfo.IsConnectedOrConnecting;
			}
		}

		public event Action<NetworkAvailabilityChangedEventArgs> NetworkAvailabilityChange;

		private void OnNetworkChanged()
		{
			NetworkAvailabilityChange?.Invoke(new NetworkAvailabilityChangedEventArgs(IsNetworkAvailable));
		}

		private class NetworkChangedReceiver : BroadcastReceiver
		{
			private readonly NetworkService _networkService;
			private CancellationTokenSource _cts;

			public NetworkChangedReceiver(NetworkService networkService)
			{
				_networkService = networkService;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				// Cancelling the previous token makes its pending delay throw
				// OperationCanceledException, which DelayFire swallows, so only the newest delay
				// reaches OnNetworkChanged.
				_cts?.Cancel();
				_cts = new CancellationTokenSource();

				DelayFire(_cts.Token).RunConcurrent();
			}

			private async Task DelayFire(CancellationToken token)
			{
				try
				{
					await Task.Delay(5000, token);
					_networkService.OnNetworkChanged();
				}
				catch (OperationCanceledException) { }
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					_cts.Cancel();
					_cts.Dispose();
				}

				base.Dispose(disposing);
			}
		}
	}
}
