/*
 * New-card names result that reuses CardHolderNameInfo from the member-names model;
 * CardHolderNames returns the Info list itself.
 */
using System.Collections.Generic;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;

namespace SelvaVan.Core.Models.API.CardManagement.NewCardNames
{
	public class Response : BaseAPIResponse<IList<CardHolderNameInfo>>
	{
		public IList<CardHolderNameInfo> CardHolderNames { get { return Info; } }
	}
}
