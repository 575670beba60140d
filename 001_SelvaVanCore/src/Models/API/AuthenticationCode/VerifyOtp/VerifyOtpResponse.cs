/*
 * OTP verification response; SecondAuthInfo returns the inherited Info payload as is.
 */
using SelvaVan.Core.Models.API.ValidateSecureId;

namespace SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp
{
	public sealed class VerifyOtpResponse : BaseAPIResponse<SecondAuthInfo>
	{
		public SecondAuthInfo SecondAuthInfo
		{
			get { return this.Info; }
		}	
	}
}
