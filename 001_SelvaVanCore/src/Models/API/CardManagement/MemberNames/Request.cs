/*
 * Carries only the card number for the member-names call.
 */
namespace SelvaVan.Core.Models.API.CardManagement.MemberNames
{
	public class Request : BaseAPIRequest
	{
		public string CardNumber;
	}
}
