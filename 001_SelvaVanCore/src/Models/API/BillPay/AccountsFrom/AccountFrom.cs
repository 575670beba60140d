/*
 * Bill-pay source account; its IFromAccount FromDescription is simply the Description field.
 */
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.Models.API.BillPay.AccountsFrom
{
	public class AccountFrom : IFromAccount
	{
		public string AccountId;
		public decimal Balance;
		public string Description;

		public string FromDescription
		{
			get { return Description; }
		}
	}
}
