/*
 * Nickname result whose payload is a bool in Info, with no members added.
 */
namespace SelvaVan.Core.Models.API.NickName
{
	public class Response : BaseAPIResponse<bool>
	{
	}
}
