/*
 * Payload for replacing a card: card number, type, person id, SSN, delivery choice and transfer
 * account.
 */
namespace SelvaVan.Core.Models.API.CardManagement.ReplaceCardSubmit
{
    public class Request : BaseAPIRequest
    {
        public string CardNumber;
		public string CardType;
		public string PersonId;
        public string SSN;
		public string DeliveryOptionType;
		public Transfer.Accounts.TransferAccountInfo TransferAccount;
	}
}
