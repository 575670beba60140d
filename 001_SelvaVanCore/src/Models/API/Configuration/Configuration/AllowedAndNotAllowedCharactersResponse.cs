/*
 * Wraps two character-rule strings; NotAllowedCharacters and AllowedCharacters return
 * GENBLACKLISTREGEX and GENWHITELISTREGEX unchanged, with no parsing or fallback.
 */
namespace SelvaVan.Core.Models.API.Configuration.Configuration
{
	public class AllowedAndNotAllowedCharactersResponse : BaseAPIResponse<GatewayBlackAndWhiteStringCharacters>
	{
		public string NotAllowedCharacters => Info.GENBLACKLISTREGEX;

		public string AllowedCharacters => Info.GENWHITELISTREGEX;
	}

	public sealed class GatewayBlackAndWhiteStringCharacters
	{
		public string GENBLACKLISTREGEX;
		public string GENWHITELISTREGEX;
	}
}
