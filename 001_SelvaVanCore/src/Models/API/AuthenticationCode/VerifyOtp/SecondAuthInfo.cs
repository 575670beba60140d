/*
 * Result of a second-factor check: OTP and answer validity flags plus ESign data.
 */
using SelvaVan.Core.Models.API.ValidateSecureId;

namespace SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp
{
	public class SecondAuthInfo
	{
		public ESignInfo ESign { get; set; }
		public bool IsValidAnswer { get;set;}
		public bool IsValidOtp { get;set;}
	}
}
