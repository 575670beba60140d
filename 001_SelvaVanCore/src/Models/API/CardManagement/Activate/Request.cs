/*
 * Activation request carrying the card number in CardNumber.
 */
namespace SelvaVan.Core.Models.API.CardManagement.Activate
{
	public class Request : BaseAPIRequest
	{
		public string CardNumber;
	}
}
