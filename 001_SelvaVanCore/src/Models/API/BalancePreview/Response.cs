/*
 * Balance preview response; Accounts reads Info.Accounts and throws when Info is null.
 */
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.Models.API.BalancePreview
{
	public sealed class Response : BaseAPIResponse<BalancePreviewResponse>
	{
		public AccountsResponse Accounts
		{
			get { return Info.Accounts; }
		}
	}
}
