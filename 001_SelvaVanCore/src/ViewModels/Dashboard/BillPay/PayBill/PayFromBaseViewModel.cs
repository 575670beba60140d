/*
 * Loads the accounts a bill can be paid from and lets the user pick one. Initialize sets the
 * localized titles and fetches the accounts through the bill-pay service while the loader sets
 * IsLoading. It then adds one row per account to Options, showing the balance as a US-English
 * decimal. Tapping a row marks it as selected in Options, and Next moves on to PayToViewModel.
 */
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    public class PayFromBaseViewModel : WorkflowViewModel, ILoadableViewModel, IMultipleChoiceViewModel<AccountFromViewModel>
    {
		IBillPayService _Service;

		public PayFromBaseViewModel(IBillPayService service)
		{
			_Service = service;
		}

		ObservableCollection<AccountFromViewModel> _Options = new ObservableCollection<AccountFromViewModel>();
		public ObservableCollection<AccountFromViewModel> Options
        {
			get => _Options;
            set => SetProperty(ref _Options, value);
        }
		/// <summary>
		/// Each read builds a new command that sends the tapped row to DoRowSelected.
		/// </summary>
		public ICommand CellSelectedCommand => new MvxCommand<AccountFromViewModel>(DoRowSelected);

		bool _IsLoading;
        public bool IsLoading
        {
			get => _IsLoading;
            set => SetProperty(ref _IsLoading, value);
        }

        public override async Task Initialize()
        {
			await base.Initialize();

			Title = StringServices.LocalizedString(AccountsFrom.TransferFrom);
			Header = StringServices.LocalizedString(AccountsFrom.SelectTransferAccount);
			Subheader = StringServices.LocalizedString(AccountsFrom.AvailableAccounts);

			// The loader proxy sets IsLoading on this view model during the call; if the call
			// fails, no rows are added.
			var result = await Load.Get()
									   .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
									   .Call(_Service.AccountsFrom).ConfigureAwait(true);

			if (result.IsSuccess)
			{
				foreach (var a in result.Value.Accounts)
				{
					Options.Add(new AccountFromViewModel(a, a.Description, a.Balance.ToString(FormatString.Decimal, Culture.USEnglish)));
				}
			}
        }

        /// <summary>
        /// Virtual so that subclasses can change what a tap does.
        /// </summary>
        protected virtual void DoRowSelected(AccountFromViewModel vm) => Options.SelectItem(vm);

        protected override async Task DoNext()
        {
			await NavigateTo<PayToViewModel>().ConfigureAwait(true);
		}


	}

	public class AccountFromViewModel : NameValueRowViewModel
	{
		public AccountFrom AccountFrom;
		/// <summary>
		/// Amount reads and writes the row's Value, which holds the formatted balance text.
		/// </summary>
		public string Amount
		{
			get => Value;
			set => Value = value;
		}

		public AccountFromViewModel(AccountFrom account, string name, string value) : base(name, value, true, default(Image)) => AccountFrom = account;
	}
}
