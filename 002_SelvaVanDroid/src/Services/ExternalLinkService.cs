/*
 * Launches other apps from the current top activity. It can open the dialler with a number, a map
 * pinned at given coordinates, Wi-Fi settings, this app's details settings, an email composer, or
 * the app's store page. For calls and maps, a missing handler is reported through the alert
 * service. RateApp falls back from the market scheme to the web store page. Every method except
 * CallPhoneNumber finishes the current activity after starting the intent; maps does so only when
 * the start succeeds. The Task-returning methods complete synchronously.
 */
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.Services;
using SelvaVan.Droid.Utilities;
using Android.Content;
using Android.Net;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
	public class ExternalLinkService : IExternalLinkService
	{
		private readonly IMvxAndroidCurrentTopActivity _activity;
		private readonly IAlertService _alertService;

		public ExternalLinkService(IMvxAndroidCurrentTopActivity activity, IAlertService alertService)
		{
			_activity = activity;
			_alertService = alertService;
		}

		public Task CallPhoneNumber(string phoneNumber)
		{
			var activity = _activity.Activity;
			// Some legacy devices do not have a number-handling client.
			if (!Intents.IsIntentAvailable(activity, Intent.ActionDial))
			{
				_alertService.Alert(activity.GetString(Resource.String.generic_error_title), activity.GetString(Resource.String.generic_error_call_failed), false);
				return Task.CompletedTask;
			}
			// ActionDial opens the dialler with the trimmed number filled in; it does not place
			// the call.
			var uri = "tel:" + phoneNumber.Trim();
			var intent = new Intent(Intent.ActionDial);
			intent.SetData(Uri.Parse(uri));
			try
			{
				activity.StartActivity(intent);
			}
			catch (ActivityNotFoundException ex)
			{
				Android.Util.Log.Debug(nameof(ExternalLinkService), ex.Message);
				_alertService.Alert(activity.GetString(Resource.String.generic_error_title), activity.GetString(Resource.String.generic_error_call_failed), false);
			}
			return Task.CompletedTask;
		}

		public void OpenInMaps(LocationInfo location)
		{
			// Coordinates arrive as strings and are parsed with the invariant culture, so they
			// must use a dot decimal separator; a malformed value throws before any intent is
			// built.
			var latitude = decimal.Parse(location.Latitude, CultureInfo.InvariantCulture);
			var longitude = decimal.Parse(location.Longitude, CultureInfo.InvariantCulture);
			// Invariant formatting keeps dots in the URI on comma-decimal locales. For 51.5, -0.12
			// and the name "Main St", this yields geo:51.5,-0.12?z=17&q=51.5,-0.12(Main+St), a
			// labelled pin at zoom 17.
			var uri = System.FormattableString.Invariant($"geo:{latitude},{longitude}?z=17&q={latitude},{longitude}({WebUtility.UrlEncode(location.Name)})");
			var intent = new Intent(Intent.ActionView, Uri.Parse(uri));
			var activity = _activity.Activity;
			try
			{
				activity.StartActivity(intent);
				activity.Finish();
			}
			catch (ActivityNotFoundException ex)
			{
				Android.Util.Log.Debug(nameof(ExternalLinkService), ex.Message);
				_alertService.Alert(activity.GetString(Resource.String.generic_error_title), activity.GetString(Resource.String.generic_error_open_maps_failed), false);
			}
		}

		public void OpenNetworkSettings()
		{
			var activity = _activity.Activity;
			var intent = new Intent(Android.Provider.Settings.ActionWifiSettings);
			activity.StartActivity(intent);
			activity.Finish();
		}

		public void OpenSettings()
		{
			var activity = _activity.Activity;
			var intent = new Intent();
			intent.SetAction(Android.Provider.Settings.ActionApplicationDetailsSettings);
			Uri uri = Uri.FromParts("package", activity.PackageName, null);
			intent.SetData(uri);
			activity.StartActivity(intent);
			activity.Finish();
		}

		public Task OpenEmail(string destination, string subject)
		{
			var activity = _activity.Activity;
			var intent = new Intent(Intent.ActionSendto);
			var uri = Uri.FromParts("mailto", destination, null);
			intent.SetData(uri);
			intent.PutExtra(Intent.ExtraSubject, subject);
			intent.PutExtra(Intent.ExtraEmail, new[] { destination });
			// The destination is given both in the mailto URI and in ExtraEmail, and the chooser
			// lets the user pick which app sends it.
			activity.StartActivity(Intent.CreateChooser(intent, "Send email to Aldevo"));
			activity.Finish();
			return Task.CompletedTask;
		}

		public Task RateApp()
		{
			var activity = _activity.Activity;
			var package = activity.PackageName;
			try
			{
				// If no app handles the market: scheme, the catch retries with the web URL, and
				// the finally block finishes the activity in either case.
				activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + package)));
			}
			catch (ActivityNotFoundException e)
			{
				activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=" + package)));
			}
			finally
			{
				activity.Finish();
			}
			return Task.CompletedTask;
		}
	}
}
