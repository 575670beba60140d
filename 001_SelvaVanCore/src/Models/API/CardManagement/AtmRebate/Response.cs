/*
 * ATM rebate response exposing AtmRebateInfo only through the inherited Info.
 */
namespace SelvaVan.Core.Models.API.CardManagement.AtmRebate
{
	public class Response : BaseAPIResponse<AtmRebateInfo>
	{
	}
}
