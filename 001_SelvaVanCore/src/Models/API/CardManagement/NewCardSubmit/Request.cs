/*
 * Payload for ordering a new card: share, cardholder person id, card type, delivery choice and
 * transfer account.
 */
namespace SelvaVan.Core.Models.API.CardManagement.NewCardSubmit
{
    public class Request : BaseAPIRequest
    {
        public string ShareId;
		public string PersonId;
		public string CardType;
        public string DeliveryOptionType;
		public Transfer.Accounts.TransferAccountInfo TransferAccount;
    }
}
