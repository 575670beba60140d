/*
 * Turns an update configuration made only of strings into typed values with fallbacks. When the
 * text, store URL or version is null or empty, a built-in value is returned, and a null or empty
 * flag reads as false. Every getter reads Info again, so nothing is cached.
 */
namespace SelvaVan.Core.Models.API.Configuration.Configuration
{
	public class AppUpdateConfigResponse : BaseAPIResponse<AppUpdateConfig>
	{
		public string UpdateText
		{
			get
			{
				if (string.IsNullOrEmpty(Info.UPDATETEXT))
				{
					return "New updates are available for download. These updates will ensure the best experience while using the app. You will soon be redirected to the app store where you can click the UPDATE button to download the latest features.";
				}
				else
				{
					return Info.UPDATETEXT;
				}
			}
		}
        
		public bool IsUpdateAvailable
		{
			get
			{
				if (string.IsNullOrEmpty(Info.ISUPDATEAVAILABLE))
				{
					return false;
				}
				
				// bool.Parse accepts true or false in any letter case and ignores surrounding
				// whitespace; values such as 1 or yes throw FormatException.
				return bool.Parse(Info.ISUPDATEAVAILABLE);
			}
		}
        
		public bool IsForcedUpdate
		{
			get
			{
				if (string.IsNullOrEmpty(Info.ISFORCEDUPDATE))
				{
					return false;
				}
				
				// This flag is parsed separately from ISUPDATEAVAILABLE, so IsForcedUpdate can
				// read true while IsUpdateAvailable reads false.
				return bool.Parse(Info.ISFORCEDUPDATE);
			}
		}
        
		public string AppStoreUrl
		{
			get
			{
				if (string.IsNullOrEmpty(Info.APPSTOREURL))
				{
					return "https://itunes.apple.com/us/app/guardian-cu-mobile/id810092605?ls=1&mt=8";
				}
				else
				{
					return Info.APPSTOREURL;
				}
			}
		}
        
		public string LatestVersion
		{
			get
			{
				if (string.IsNullOrEmpty(Info.LATESTVERSION))
				{
					// Placeholder version returned when none is configured.
					return "v0.0";
				}
				else
				{
					return Info.LATESTVERSION;
				}
			}
		}
	}

	public sealed class AppUpdateConfig
	{
		public string UPDATETEXT;
		public string ISUPDATEAVAILABLE;
		public string ISFORCEDUPDATE;
		public string APPSTOREURL;
		public string LATESTVERSION;
	}
}
