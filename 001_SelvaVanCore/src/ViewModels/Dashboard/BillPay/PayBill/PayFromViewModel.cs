/*
 * First bill-pay step, where the user picks a source account. Picking one enables the complete
 * command, advances progress and stores the account in the shared PaymentContainer before Next
 * navigates to PayToViewModel.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services.API.BillPay;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	[Analytics("Bill Pay - From", "Bill Pay")]
	public class PayFromViewModel : PayFromBaseViewModel
	{
		private const int StepNumber = 1;

		public override string HelpKey => "billpay_frompage";

		public PayFromViewModel(IBillPayService service) : base(service)
		{
			// Progress is expressed as a share of ReviewPayBillViewModel.TotalSteps, and this
			// screen starts at the first one.
			InitialProgress = 1 / ReviewPayBillViewModel.TotalSteps;

			CancelUserCommand.Hidden = true;
		}

		protected override void DoRowSelected(AccountFromViewModel vm)
		{
			base.DoRowSelected(vm);

			CompleteUserCommand.Enabled = true;

			Progress = 2 / ReviewPayBillViewModel.TotalSteps;

			// PaymentContainer.Create must have run and its container must still be alive, because
			// Current is held only weakly.
			PaymentContainer.Current.FromAccount = vm.AccountFrom;
		}

		protected override async Task DoNext()
		{
			await NavigateTo<PayToViewModel>(HintNext);
		}
	}
}
