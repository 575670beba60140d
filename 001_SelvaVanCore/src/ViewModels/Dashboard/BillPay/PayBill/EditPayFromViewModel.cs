/*
 * Lets the user pick which account a bill payment is drawn from and writes the choice into the
 * shared payment container. Initialize fetches the accounts from the bill-pay service and adds one
 * row per account, showing its description and its balance formatted as currency. Picking a row
 * through CellSelectedCommand marks it in Options and remembers it. The continue command then
 * copies that account onto ManagePaymentContainer.Current and closes the screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    public class EditPayFromViewModel : LoadableViewModel,
        IFormViewModel,
        IMultipleChoiceViewModel<AccountFromViewModel>
    {
        private readonly IBillPayService _service;

        private AccountFromViewModel _selectedFrom;
        private string _header;
        private string _subheader;
        /// <summary>
        /// Placeholder until the constructor assigns the real continue command through
        /// UpdateUserCommand.
        /// </summary>
        private AsyncUserCommand _updateFromCommand = AsyncUserCommand.Default;
        private ObservableCollection<AccountFromViewModel> _options = new ObservableCollection<AccountFromViewModel>();

        public override string HelpKey => "PayFrom";

        public EditPayFromViewModel(IBillPayService service)
        {
            _service = service;
            Subheader = StringServices.LocalizedString("PayFrom.Hint");
            Header = StringServices.LocalizedString("PayFrom.Label");
            Title = StringServices.LocalizedString("PayFrom.Title");
            UpdateUserCommand = new AsyncUserCommand(DoUpdate, StringServices.LocalizedString("Generic.Continue"));
        }

        public virtual string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        public string Subheader
        {
            get { return _subheader; }
            set { SetProperty(ref _subheader, value); }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            
            // Loading options are bound to this view model, and the accounts call goes through the
            // loader rather than straight to the service.
            var response = await Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call<Response>(_service.AccountsFrom);

             // When the call fails, Options is left as it was, with no rows added and no error
             // raised here.
             if (response.IsSuccess)
             {
                foreach (var option in response.Value.Accounts)
                {
                     // Each row keeps the whole account model, so DoUpdate can hand it to the
                     // container unchanged.
                     Options.Add(new AccountFromViewModel(
                        option,
                        option.Description,
                        option.Balance.ToString("C", Culture.USEnglish)));
                }
             }
        }

        protected async Task DoUpdate()
        {
            // Keeps the payment's current account if the continue command runs before any row is
            // selected, since _selectedFrom is only set in DoRowSelected.
            if (_selectedFrom != null)
                ManagePaymentContainer.Current.FromAccount = _selectedFrom.AccountFrom;

            await Close();
        }

        protected virtual void DoRowSelected(AccountFromViewModel vm)
        {
            // SelectItem marks the row within Options before it is stored for DoUpdate.
            Options.SelectItem(vm);
            _selectedFrom = vm;
        }

        public AsyncUserCommand UpdateUserCommand
        {
            get { return _updateFromCommand; }
            set { SetProperty(ref _updateFromCommand, value); }
        }

        public ObservableCollection<AccountFromViewModel> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value);}
        }

        /// <summary>
        /// Each read of this property builds a new command, all of them routed to DoRowSelected.
        /// </summary>
        public System.Windows.Input.ICommand CellSelectedCommand =>
            new MvxCommand<AccountFromViewModel>(DoRowSelected);

        /// <summary>
        /// Reads the backing field, so it returns whatever UpdateUserCommand holds at the time of
        /// the read.
        /// </summary>
        public AsyncUserCommand CompleteUserCommand => _updateFromCommand;
    }
}
