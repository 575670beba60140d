/*
 * Turns four string compression settings, one per image type and platform, into integers, using a
 * fixed fallback when a setting is null or empty. Each value is parsed again on every access.
 */
namespace SelvaVan.Core.Models.API.Configuration.Configuration
{
	public class DepositImageCompressionResponse : BaseAPIResponse<DepositImageCompression>
	{
		public int ImageCompressionForColorIos
		{
			get
			{
				if (string.IsNullOrEmpty(Info.DEPOSITIMGCOMPRESSIONPERCENTFORCOLORIOS))
				{
					return 20;
				}

				// int.Parse throws FormatException for text such as 20% and OverflowException for
				// values beyond the int range; no range check follows, so 150 or -5 pass straight
				// through.
				return int.Parse(Info.DEPOSITIMGCOMPRESSIONPERCENTFORCOLORIOS);
			}
		}

		public int ImageCompressionForBandWIos 
		{
			get
			{
				if (string.IsNullOrEmpty(Info.DEPOSITIMGCOMPRESSIONPERCENTFORBWIOS))
				{
					return 20;
				}

				return int.Parse(Info.DEPOSITIMGCOMPRESSIONPERCENTFORBWIOS);
			}
		}

		public int ImageCompressionForColorDroid
		{
			get
			{
				if (string.IsNullOrEmpty(Info.DEPOSITIMGCOMPRESSIONPERCENTFORCOLORDROID))
				{
					return 20;
				}

				return int.Parse(Info.DEPOSITIMGCOMPRESSIONPERCENTFORCOLORDROID);
			}
		}

		public int ImageCompressionForBandWDroid
		{
			get
			{
				if (string.IsNullOrEmpty(Info.DEPOSITIMGCOMPRESSIONPERCENTFORBWDROID))
				{
					// The fallback here is 21, while the other three settings fall back to 20.
					return 21;
				}

				return int.Parse(Info.DEPOSITIMGCOMPRESSIONPERCENTFORBWDROID);
			}
		}
	}

	public sealed class DepositImageCompression
	{
		public string DEPOSITIMGCOMPRESSIONPERCENTFORCOLORIOS;
		public string DEPOSITIMGCOMPRESSIONPERCENTFORBWIOS;
		public string DEPOSITIMGCOMPRESSIONPERCENTFORCOLORDROID;
		public string DEPOSITIMGCOMPRESSIONPERCENTFORBWDROID;
	}
}
