/*
 * New-card accounts result: Info lists share entries, each with card-type and account descriptions
 * plus ShowDisclosure and HasMultipleCardType flags.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.NewCardAccounts
{
	public class OrderNewCardAccountInfo
	{
        public string ShareID { get; set; }
        public string CardTypeDesc { get; set; }
        public string AccountDescription { get; set; }
		public bool ShowDisclosure { get; set; }
        public bool HasMultipleCardType { get; set; }
	}

	public class Response : BaseAPIResponse<IList<OrderNewCardAccountInfo>>
	{
		/// <summary>
		/// Returns the same list object as Info, so a change made through either one shows in both.
		/// </summary>
		public IList<OrderNewCardAccountInfo> NewCardAccountList { get { return Info; } }
	}
}
