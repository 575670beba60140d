/*
 * Deposit front-image payload with black-and-white and color image bytes, the target account, the
 * amount and an IsScaled flag.
 */
namespace SelvaVan.Core.Models.API.Deposit.FrontImage
{
	public class Request : BaseAPIRequest
	{
		public byte[] BlackAndWhiteImage;
		public byte[] ColorImage;
		public string AccountId;
		public decimal Amount;
		public bool IsScaled;
	}
}
