/*
 * Member-names result: Info is a list of name and person-id pairs, and CardHolderNameInfo is also
 * reused by the new-card names response.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.MemberNames
{
	public class Response : BaseAPIResponse<IList<CardHolderNameInfo>>
	{
		public IList<CardHolderNameInfo> CardHolderList { get { return Info; } }
	}

	public class CardHolderNameInfo
	{
		public string Name { get; set; }
		public string PersonId { get; set; }
	}
}
