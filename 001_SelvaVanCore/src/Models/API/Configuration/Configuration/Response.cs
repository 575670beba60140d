/*
 * Passes the SESSIONTIMEOUT setting through as a raw string, so callers must parse it themselves.
 */
namespace SelvaVan.Core.Models.API.Configuration.Configuration
{
	public class Response : BaseAPIResponse<SessionTimeout>
	{
		public string SessionTimeout => Info.SESSIONTIMEOUT;
	}

	public sealed class SessionTimeout
	{
		public string SESSIONTIMEOUT;
	}
}
