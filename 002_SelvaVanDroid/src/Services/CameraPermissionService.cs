using Android;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using SelvaVan.Core.Services;
using SelvaVan.Droid.Utilities;
using MvvmCross.Platform.Droid.Platform;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
	public class CameraPermissionService : ICameraPermissionService
	{
		/// <summary>
		/// Identifies this request in the activity's permission result callback.
		/// </summary>
		public const int RequestCode = 2048;
		public const String PermissionRequest = Manifest.Permission.Camera;

		private readonly IMvxAndroidCurrentTopActivity _activity;
		private readonly IRequestPermissionProvider _requestPermissionProvider;

		public CameraPermissionService(IRequestPermissionProvider requestPermissionProvider, IMvxAndroidCurrentTopActivity activity)
		{
			_requestPermissionProvider = requestPermissionProvider;
			_activity = activity;
		}

		public CameraPermission Permission
		{
			get
			{
				if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, PermissionRequest) == Android.Content.PM.Permission.Granted)
				{
					return CameraPermission.Granted;
				}
				// This is needed to determine if we should give the option never to ask us again.
				else if (_activity.Activity != null && ActivityCompat.ShouldShowRequestPermissionRationale(_activity.Activity, PermissionRequest))
				{
					return CameraPermission.Denied;
				}
				else
				{
					// Unknown covers the case where the user has never been asked and the
					// "don't ask again" case, since the rationale check is false for both. It also
					// covers having no top activity.
					return CameraPermission.Unknown;
				}
			}
		}

		public async Task<CameraPermission> RequestPermissionAsync()
		{
			var tcs = new TaskCompletionSource<Android.Content.PM.Permission>();
			// Registered before the request so the source is in place when the result arrives; the
			// await below only ends once it is completed through the provider.
			_requestPermissionProvider.Register(tcs);
			ActivityCompat.RequestPermissions(_activity.Activity, new[] { PermissionRequest }, RequestCode);


			if (await tcs.Task == Android.Content.PM.Permission.Granted)
			{
				return CameraPermission.Granted;
			}
			else { return CameraPermission.Denied; }
		}

	}
}
