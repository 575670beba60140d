/*
 * Replacement card list response; ReplaceCardList returns the inherited Info list of
 * ReplaceCardInfo entries unchanged.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.CardManagement.CardsToReplace
{
	public class Response : BaseAPIResponse<IList<ReplaceCardInfo>>
    {
        public IList<ReplaceCardInfo> ReplaceCardList
        {
            get
            {
                return Info;
            }
        }
    }
}
