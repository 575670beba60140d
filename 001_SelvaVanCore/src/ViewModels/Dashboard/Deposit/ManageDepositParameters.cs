/*
 * Wraps one deposit history row so it can be passed as a single parameter object.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    public class ManageDepositParameters
    {
        public DepositHistoryRowViewModel RowViewModel { get; set; }

		public ManageDepositParameters(DepositHistoryRowViewModel rowViewModel)
		{
			RowViewModel = rowViewModel;
		}
    }
}
