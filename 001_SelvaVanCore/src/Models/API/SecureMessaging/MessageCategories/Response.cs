/*
 * Message-category result; MessageCategories returns the Info list of SecureMessageCategoryInfo
 * entries.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.SecureMessaging.MessageCategories
{
	public class Response : BaseAPIResponse<IList<SecureMessageCategoryInfo>>
	{
		public IList<SecureMessageCategoryInfo> MessageCategories { get { return Info; } }
	}
}
