/*
 * Payload for a lost or stolen debit card, with a delivery choice and the shared transfer-account
 * model.
 */
namespace SelvaVan.Core.Models.API.CardManagement.LostStolenDebitSubmit
{
	public class Request : BaseAPIRequest
	{
		public string CardNumber;
		public string Reason;
		public string DeliveryOptionType;
		public Transfer.Accounts.TransferAccountInfo TransferAccount;
	}
}
