/*
 * Logout result whose only payload is the string in Info.
 */
namespace SelvaVan.Core.Models.API.Logout
{
	public class Response : BaseAPIResponse<string>
	{
	}
}
