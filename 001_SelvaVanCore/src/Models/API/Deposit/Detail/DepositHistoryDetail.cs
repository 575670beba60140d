using Newtonsoft.Json;

namespace SelvaVan.Core.Models.API.Deposit.Detail
{
	public class DepositHistoryDetail
	{
		/// <summary>
		/// The JSON key Item_Id is bound to Id here.
		/// </summary>
		[JsonProperty(PropertyName = "Item_Id")]
		public string Id;
		public decimal Amount;
		/// <summary>
		/// Base64 encoded image
		/// </summary>
		public string FrontImage;
		/// <summary>
		/// Base64 encoded image
		/// </summary>
		public string BackImage;
	}
}
