/*
 * Response model for sending an OTP; the OtpInfo property returns the inherited Info payload,
 * which reports whether a code was sent.
 */
using SelvaVan.Core.Models.API.ValidateSecureId;

namespace SelvaVan.Core.Models.API.AuthenticationCode.SendOtp
{
	public sealed class SendOtpResponse : BaseAPIResponse<OtpInfo>
	{
		public OtpInfo OtpInfo
		{
			get { return this.Info; }
		}
	}

	public class OtpInfo
	{
		public bool EmailOtpAvailable { get; set; }
		public string Message { get; set; }
		public bool IsCodeSent { get; set; }
	}
}
