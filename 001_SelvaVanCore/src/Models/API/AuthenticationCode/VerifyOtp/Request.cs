/*
 * Request that carries the code to be verified in its Code field.
 */
namespace SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp
{
	public sealed class Request : BaseAPIRequest
	{
		public string Code;
	}
}
