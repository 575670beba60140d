/*
 * A view model for editing the name on a payee's account. When a payee is assigned, its
 * NameOnAccount seeds Name, which Value also reads and writes. Each change to Name enables the
 * update command only for non-blank text. DoUpdate copies Name back onto the payee, saves it
 * through UpdatePayee, then closes this screen.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.BillPay;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
    public class EditNameOnAccountViewModel : BaseFieldEntryEditPayeeViewModel
    {
        public EditNameOnAccountViewModel(IBillPayService service, IBillPayeeAccountsRepository repository)
            : base(service, repository)
        {
            Title = "edit_verify_account_form_name_on_account".Localize();
            // The command starts disabled and is turned on only once a non-blank name is set, for
            // example when the payee setter runs.
            UpdateUserCommand.Enabled = false;
            UpdateUserCommand.Title = "edit_verify_account_form_name_on_account".Localize();
            Header = "edit_verify_account_form_name_on_account".Localize();
        }
        
        protected override BillPayee payee
        {
            get
            {
                return base.payee;
            }
            set
            {
                base.payee = value;
                // Going through the Name setter rather than the field also updates the command's
                // enabled state; value must not be null here.
                Name = value.NameOnAccount;
            }
        }

        public override string Value {
            get {
                return Name;
            }
            set {
                Name = value;
            }
        }

        string name;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Enabled is set before SetProperty, so it is refreshed even when the value is
                // unchanged; "  " or null disables it.
                UpdateUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
                SetProperty(ref name, value);
            }
        }

        protected override async Task DoUpdate()
        {
            payee.NameOnAccount = Name;
            // Close runs only after UpdatePayee completes, so a failing update leaves the screen
            // open.
            await UpdatePayee(payee);
            await _navigationService.Close(this);
        }
    }
}
