/*
 * New-card types result: Info lists card types, each with an integer CardType, a description and
 * two image strings, CardImageFile and CardImage.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.NewCardTypes
{
	public class CardTypeInfo
	{
		public int CardType { get; set; }

		public string CardDescription { get; set; }

		public string CardImageFile { get; set; }

		public string CardImage { get; set; }
	}

	public class Response : BaseAPIResponse<IList<CardTypeInfo>>
	{
		public IList<CardTypeInfo> CardTypeList { get { return Info; } }
	}
}
