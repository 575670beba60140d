/*
 * Deposit submit payload: black-and-white image bytes, the target account, the amount and SSOKey.
 */
namespace SelvaVan.Core.Models.API.Deposit.Submit
{
	public class Request : BaseAPIRequest
	{
		public byte[] BlackAndWhiteImage;
		public string AccountId;
		public decimal Amount;
		public string SSOKey;
	}
}
