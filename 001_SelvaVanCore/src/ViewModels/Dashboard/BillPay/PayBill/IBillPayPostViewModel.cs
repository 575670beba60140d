namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	/// <summary>
	/// A row that shows when a bill payment is withdrawn and when it is delivered, each under its
	/// own title.
	/// </summary>
	public interface IBillPayPostViewModel
	{
		string WithdrawTitle { get; set; }
		string WithdrawDate { get; }
		string PostTitle { get; set; }
		string PostDate { get; }
	}
}
