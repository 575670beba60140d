/*
 * Two shapes of login result: Response holds the token string in Info plus two flags, while
 * ResponseV3 holds a LoginInfo object instead.
 */
namespace SelvaVan.Core.Models.API.Login
{
	public sealed class Response : BaseAPIResponse<string>
	{
		/// <summary>
		/// Unlike the read-only wrappers, this property also writes Info, so setting LoginToken
		/// replaces the payload.
		/// </summary>
		public string LoginToken { get { return Info; } set { Info = value; } }
		/// <remarks>0, % Missing=LGNVALERR008, 1, BasicData:Contain.UsEmailAddr</remarks>
		public bool VerifyEmail;
		/// <remarks>0, % Missing=LGNVALERR009, 1, BasicData:Status:IsOnlineAccessAllowed</remarks>
		public bool ShowDisclaimer;
	}

	public sealed class ResponseV3 : BaseAPIResponse<LoginInfo>
	{
		public LoginInfo LoginInfo => Info;
	}

	public class LoginInfo
	{
		public string Token { get; set; }
		public string AuthenticationMode { get; set; }
		public string PlatformToken { get; set; }
	}
}
