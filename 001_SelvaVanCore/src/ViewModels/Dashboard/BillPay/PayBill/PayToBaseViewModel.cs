/*
 * Runs the pay-to step of a bill payment workflow. Initialize fetches the payee accounts and
 * builds one selectable row per payee, showing its last payment or a no-payment message. Picking a
 * row marks it selected, stores its payee in the shared PaymentContainer.Current and enables the
 * complete command. Next then fetches payment dates for that stored payee, saves them in the same
 * container and navigates to the date screen, so a row must be picked before Next runs.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;

using SelvaVan.Core.Utilities;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.BillPay.BillpayDates;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill {
	public class PayToBaseViewModel : WorkflowViewModel, ILoadableViewModel, IMultipleChoiceViewModel<BillPayeeViewModel> {
		#region Protected
		protected IBillPayeeAccountsRepository _payeesRepository;
		protected IBillPayService _service;
		#endregion
		#region Protected

		/// <summary>
		/// {0} receives the amount formatted to two decimals, and {1} receives the last paid date.
		/// </summary>
		protected string TransactionFormatString = "LAST PAYMENT: ${0}, ON {1}";
		#endregion

		#region Lifecycle

		public PayToBaseViewModel(
			IBillPayeeAccountsRepository payeesRepository,
			IBillPayService service
		) {
			_payeesRepository = payeesRepository;
			_service = service;

			Header = StringServices.LocalizedString("Pay a Bill");
			Subheader = StringServices.LocalizedString("Please select the institution you'd like to pay.");
			Title = StringServices.LocalizedString("Pay To");
		}
		#endregion

		#region Public Props
		ObservableCollection<BillPayeeViewModel> _Options = new ObservableCollection<BillPayeeViewModel>();
		public ObservableCollection<BillPayeeViewModel> Options {
			get { return _Options; }
			set { SetProperty(ref _Options, value); }
		}
		#endregion

		#region ILoadable implementation

		bool _IsLoading;
		public bool IsLoading {
			get { return _IsLoading; }
			set { SetProperty(ref _IsLoading, value); }
		}
		#endregion

		#region Public API
		public override async Task Initialize() {
			await base.Initialize();
			var res = await Load.Get()
				.WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call(_payeesRepository.FetchAccounts, false)
				.ConfigureAwait(true);
			if (res.IsSuccess) {
				foreach (var payee in res.Value.Accounts) {
					// A LastPaidDate equal to default(DateTime) counts as no payment. Otherwise an
					// amount of 42.5 becomes "42.50" under US-English culture, giving "LAST
					// PAYMENT: $42.50, ON " followed by the date.
					var transaction = payee.LastPaidDate.Equals(default(DateTime))
						? StringServices.LocalizedString("No Payment has been made")
						: string.Format(TransactionFormatString, string.Concat(StringServices.LocalizedString(""), "", payee.LastPaidAmount.ToString("0.00", Culture.USEnglish)), payee.LastPaidDate);
					// The row name falls back from the nickname to the payee name. Rows are
					// appended to Options without clearing it first.
					Options.Add(new BillPayeeViewModel(payee, payee.NickName.Or(payee.PayeeName), transaction));
				}
			}
		}
		#endregion

		protected override async Task DoNext() {
			// The command is disabled before the call and stays disabled if the call fails, until
			// a row is selected again.
			CompleteUserCommand.Enabled = false;
			var res = await Load.Get()
				.WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call(_service.BillpayDates, PaymentContainer.Current.ToPayee.PayeeId)
				.ConfigureAwait(false);
			if (res.IsSuccess) {
				// The dates are stored before navigating, so they are already in the shared
				// container when the date screen opens.
				PaymentContainer.Current.DateInfo = res.Value.DateInfo;
				await NavigateTo<PaymentDateViewModel>();
			}
		}
		#region ICommands
		public ICommand CellSelectedCommand {
			get { return new MvxCommand<BillPayeeViewModel>(DoRowSelected); }
		}

		protected virtual void DoRowSelected(BillPayeeViewModel vm) {
			Options.SelectItem(vm);
			PaymentContainer.Current.ToPayee = vm.Payee;
			CompleteUserCommand.Enabled = true;
		}
		#endregion
	}
}
