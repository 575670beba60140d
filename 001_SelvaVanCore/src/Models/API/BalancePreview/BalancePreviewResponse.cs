/*
 * Payload of a balance preview response, wrapping an accounts response.
 */
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.Models.API.BalancePreview
{
	public sealed class BalancePreviewResponse
	{
		public AccountsResponse Accounts;
	}
}
