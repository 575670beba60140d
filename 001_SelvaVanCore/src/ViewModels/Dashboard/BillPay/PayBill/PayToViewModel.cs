/*
 * Runs the payee-choice step of the bill payment workflow, with state shared through
 * PaymentContainer.Current. Going back captures the from-account, starts navigation to the
 * from-account screen, writes the account back and clears the from/to review row. Going forward
 * fetches billing dates for the chosen payee and moves to the payment date screen only on success.
 */
using System;
using Conditions;
using Newtonsoft.Json;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Services;
using System.Threading.Tasks;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services.API;
using SelvaVan.Core.Models.API;
using MvvmCross.Plugins.Location;
using SelvaVan.Core.Models.API.BillPay;
using BillpayDates = SelvaVan.Core.Models.API.BillPay.BillpayDates;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.Analytics;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    [Analytics("Bill Pay - To", "Bill Pay")]
    public class PayToViewModel
		: PayToBaseViewModel
    {
		private const int CurrentStep = 2;

		public override string HelpKey => "HELP.BILLPAY.ADDPAYEE.TO";

		public PayToViewModel(
            IBillPayeeAccountsRepository payeesRepository,
			IBillPayService service)
            : base(payeesRepository, service)
        {
			// Progress starts at 4/TotalSteps and jumps to 25/TotalSteps once a payee row is
			// selected.
			this.InitialProgress = 4f/ReviewPayBillViewModel.TotalSteps;

			this.Title = StringServices.LocalizedString("PAYEE/ADD");
        }

		protected override async Task DoPreviousAsync()
		{
			var fromAccount = PaymentContainer.Current.FromAccount;

			var navigation = this.NavigateTo<PayFromViewModel>(WorkflowViewModel.HintPrevious);

			// Written back after navigation starts but before it is awaited.
			PaymentContainer.Current.FromAccount = fromAccount;

			this._messengerService.Publish(new ClearReviewMessage(this, (int)ReviewPayBillViewModel.RowType.FromTo));

			await navigation;
		}

		protected override async Task DoNext()
		{
			this.CompleteUserCommand.Enabled = false;

			// Passes the selected payee's id, so ToPayee must already be set.
			var response = await Load.Get()
				.WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call<string, BillpayDates.Response>(this._service.BillpayDates, PaymentContainer.Current.ToPayee.PayeeId);

			// On failure nothing is stored and the view stays on this step.
			if (response.IsSuccess)
			{
				PaymentContainer.Current.DateInfo = response.Value.DateInfo;
				await NavigateTo<PaymentDateViewModel>(WorkflowViewModel.HintNext);
			}
		}

		protected override void DoRowSelected(BillPayeeViewModel vm)
		{
			base.DoRowSelected(vm);
			Progress = 25f / ReviewPayBillViewModel.TotalSteps;
		}
	}
}
