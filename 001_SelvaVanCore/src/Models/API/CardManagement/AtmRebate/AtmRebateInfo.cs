/*
 * ATM rebate status; AsOfDate is kept as a plain string, not a date.
 */
namespace SelvaVan.Core.Models.API.CardManagement.AtmRebate
{
	public class AtmRebateInfo
	{
		public decimal AvailableRebateAmount;
		public decimal MaxRebateAmount;
		public string AsOfDate;
		public bool IsAvailable;
	}
}
