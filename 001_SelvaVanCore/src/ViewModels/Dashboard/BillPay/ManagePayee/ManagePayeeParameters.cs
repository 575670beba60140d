/*
 * Carries the payee being managed to a view model, set once through the constructor.
 */
using SelvaVan.Core.Models.API.BillPay.Payees;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
	public class ManagePayeeParameters
	{
		#region Constructor
		public ManagePayeeParameters (BillPayee payee)
		{
			Payee = payee;
		}
		#endregion

		#region Paramaters
		public BillPayee Payee;
		#endregion
	}
}
