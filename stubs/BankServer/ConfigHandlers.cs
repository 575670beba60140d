// Stand-in for the bank's mobile API server (SelvaVan): IConfigurationService (links, disclaimers, help, phone
// numbers, app-update check, allowed characters, timeouts, states) and IATMLocatorService (ATMs and branches
// nearest a location).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.Models.API.Configuration.Configuration;

namespace SelvaVan.BankServer
{
	public static class ConfigHandlers
	{
		/// <summary>The answer to Configuration?id=All: every configuration value by its key.</summary>
		public sealed class AllConfigurationResponse : BaseAPIResponse<Dictionary<string, string>>
		{
		}

		/// <summary>
		/// Locations nearest the given point (or matching the given address text), nearest first, within the radius in
		/// miles the app sends as Offset (50 when it sends none); ServiceType (ATM, Branch, or a service name; the app's
		/// "DepositTaking" is the Deposit service) narrows the list.
		/// </summary>
		public static BaseAPIResponse Locations(Call c)
		{
			var request = c.Read<Request>();
			IEnumerable<LocationInfo> list = c.State.Locations;
			var service = string.Equals(request.ServiceType, "DepositTaking", StringComparison.OrdinalIgnoreCase) ? "Deposit" : request.ServiceType;
			if (!string.IsNullOrWhiteSpace(service) && !string.Equals(service, "All", StringComparison.OrdinalIgnoreCase))
				list = list.Where(l => string.Equals(l.LocationType, service, StringComparison.OrdinalIgnoreCase)
					|| (l.Services?.Any(s => string.Equals(s, service, StringComparison.OrdinalIgnoreCase)) ?? false));
			var hasPoint = double.TryParse(request.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
				& double.TryParse(request.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var lon)
				&& !(lat == 0 && lon == 0);
			List<LocationInfo> found;
			if (hasPoint)
			{
				found = list.Select(l => (l, d: Miles(lat, lon, l)))
					.Where(x => x.d <= (request.Offset > 0 ? request.Offset : 50)).OrderBy(x => x.d)
					.Select(x => Copy(x.l, x.d.ToString("0.0", CultureInfo.InvariantCulture) + " mi")).ToList();
			}
			else if (!string.IsNullOrWhiteSpace(request.Address))
			{
				var words = request.Address.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
				found = list.Where(l => words.Any(w => string.Equals(w, l.City, StringComparison.OrdinalIgnoreCase) || w == l.ZipCode
						|| (l.AddressLine?.Contains(w, StringComparison.OrdinalIgnoreCase) ?? false) && w.Length > 3))
					.Select(l => Copy(l, null)).ToList();
			}
			else
				return R.Fail<SelvaVan.Core.Models.API.ATMLocator.Response>(R.InvalidRequest, "Please give a location or an address.");
			return R.Ok(new SelvaVan.Core.Models.API.ATMLocator.Response { Info = new LocatorResponse { Locations = found, LocationCount = found.Count } });
		}

		static LocationInfo Copy(LocationInfo l, string distance) => new LocationInfo
		{
			LocationType = l.LocationType, Name = l.Name, RetailOutlet = l.RetailOutlet, AddressLine = l.AddressLine, City = l.City,
			State = l.State, ZipCode = l.ZipCode, Country = l.Country, Latitude = l.Latitude, Longitude = l.Longitude, Distance = distance,
			Services = l.Services, LobbyHours = l.LobbyHours, DriveThruHours = l.DriveThruHours
		};

		static double Miles(double lat, double lon, LocationInfo l)
		{
			if (!double.TryParse(l.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var lat2)
				|| !double.TryParse(l.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var lon2))
				return double.MaxValue;
			double Rad(double d) => d * Math.PI / 180;
			var a = Math.Pow(Math.Sin(Rad(lat2 - lat) / 2), 2) + Math.Cos(Rad(lat)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lon2 - lon) / 2), 2);
			return 3958.8 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
		}

		public static BaseAPIResponse PhoneNumber(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Configuration.PhoneNumber.Response { Info = c.State.Config.PhoneNumbers });

		public static BaseAPIResponse Links(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Configuration.Links.Response { Info = c.State.Config.Links });

		/// <summary>A US number: ten digits, area and exchange not starting with 0 or 1; the answer is the number formatted.</summary>
		public static BaseAPIResponse ValidatePhoneNumber(Call c)
		{
			var digits = new string((c.Query("phoneNumber") ?? "").Where(char.IsDigit).ToArray());
			if (digits.Length == 11 && digits[0] == '1')
				digits = digits.Substring(1);
			if (digits.Length != 10 || digits[0] < '2' || digits[3] < '2')
				return R.Fail<StringResponse>("InvalidPhoneNumber", "The phone number is not valid.");
			return R.Str("(" + digits.Substring(0, 3) + ") " + digits.Substring(3, 3) + "-" + digits.Substring(6));
		}

		public static BaseAPIResponse Disclaimers(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Configuration.Disclaimers.Response { Info = c.State.Config.Disclaimers });

		/// <summary>True with the message when a start-up message is set.</summary>
		public static BaseAPIResponse StartupMessage(Call c)
		{
			var text = c.State.Config.StartupMessage;
			if (string.IsNullOrWhiteSpace(text))
				return R.Bool(false);
			return R.Bool(true).WithMessage("StartupMessage", text);
		}

		public static BaseAPIResponse Help(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Help.Response { Info = c.State.Help });

		public static BaseAPIResponse PublicConfiguration(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Configuration.PublicConfiguration.Response { Info = c.State.Config.Public });

		public static BaseAPIResponse StateList(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.BillPay.StateList.Response { Info = c.State.States });

		public static BaseAPIResponse Configuration(Call c)
		{
			var config = c.State.Config;
			var id = c.Query("id") ?? "All";
			switch (id.ToUpperInvariant())
			{
				case "SESSIONTIMEOUT":
					return R.Ok(new SelvaVan.Core.Models.API.Configuration.Configuration.Response { Info = new SessionTimeout { SESSIONTIMEOUT = config.SessionTimeoutMinutes.ToString(CultureInfo.InvariantCulture) } });
				case "TRAVELNOTIFICATIONMAXALLOWEDDAYS":
					return R.Ok(new SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration.Response
					{
						Info = new SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration.TravelNotificationConfig { TRAVELNOTIFICATIONMAXALLOWEDDAYS = config.TravelNotificationMaxAllowedDays }
					});
				case "DEPOSITIMAGECOMPRESSIONPERCENT":
					return R.Ok(new DepositImageCompressionResponse { Info = config.DepositImageCompression });
				case "ALL":
					var all = new Dictionary<string, string>
					{
						["SESSIONTIMEOUT"] = config.SessionTimeoutMinutes.ToString(CultureInfo.InvariantCulture),
						["TRAVELNOTIFICATIONMAXALLOWEDDAYS"] = config.TravelNotificationMaxAllowedDays,
						["GENBLACKLISTREGEX"] = config.Characters?.GENBLACKLISTREGEX,
						["GENWHITELISTREGEX"] = config.Characters?.GENWHITELISTREGEX,
						["DEPOSITIMGCOMPRESSIONPERCENTFORCOLORIOS"] = config.DepositImageCompression?.DEPOSITIMGCOMPRESSIONPERCENTFORCOLORIOS,
						["DEPOSITIMGCOMPRESSIONPERCENTFORBWIOS"] = config.DepositImageCompression?.DEPOSITIMGCOMPRESSIONPERCENTFORBWIOS,
						["DEPOSITIMGCOMPRESSIONPERCENTFORCOLORDROID"] = config.DepositImageCompression?.DEPOSITIMGCOMPRESSIONPERCENTFORCOLORDROID,
						["DEPOSITIMGCOMPRESSIONPERCENTFORBWDROID"] = config.DepositImageCompression?.DEPOSITIMGCOMPRESSIONPERCENTFORBWDROID
					};
					return R.Ok(new AllConfigurationResponse { Info = all });
				default:
					return R.Fail<StringResponse>(R.InvalidRequest, "Unknown configuration id: " + id);
			}
		}

		/// <summary>The update configuration, with ISUPDATEAVAILABLE worked out from the app version the request carries.</summary>
		public static BaseAPIResponse CheckUpdate(Call c)
		{
			var config = c.State.Config.AppUpdate ?? new AppUpdateConfig();
			var sent = c.Request.Headers["e-AMServer-App-Version"].ToString().TrimStart('v', 'V');
			var latest = (config.LATESTVERSION ?? "").TrimStart('v', 'V');
			var available = Version.TryParse(sent, out var have) && Version.TryParse(latest, out var newest) && have < newest;
			return R.Ok(new AppUpdateConfigResponse
			{
				Info = new AppUpdateConfig
				{
					UPDATETEXT = config.UPDATETEXT,
					ISUPDATEAVAILABLE = available ? "true" : "false",
					ISFORCEDUPDATE = available && string.Equals(config.ISFORCEDUPDATE, "true", StringComparison.OrdinalIgnoreCase) ? "true" : "false",
					APPSTOREURL = config.APPSTOREURL,
					LATESTVERSION = config.LATESTVERSION
				}
			});
		}
	}
}
