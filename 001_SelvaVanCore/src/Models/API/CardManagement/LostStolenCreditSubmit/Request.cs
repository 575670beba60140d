/*
 * Payload for reporting a lost or stolen credit card; location, country and state are sent as
 * plain strings.
 */
namespace SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit
{
	public class Request : BaseAPIRequest
	{
		public string CardNumber;
		public bool PossibleFraud;
		public string Reason;
		public string Location;
		public string Country;
		public string State;
		public bool PINLost;
	}
}
