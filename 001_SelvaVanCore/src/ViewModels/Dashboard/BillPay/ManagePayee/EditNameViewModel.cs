/*
 * A view model for editing a payee's display name, with the same flow as the name-on-account
 * editor but bound to PayeeName. Assigning the payee seeds Name, and Value maps straight onto
 * Name. Edits enable the update command only for non-blank text. DoUpdate writes Name back, saves
 * the payee, then closes.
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
    public class EditNameViewModel : BaseFieldEntryEditPayeeViewModel
    {
        public EditNameViewModel(IBillPayService service, IBillPayeeAccountsRepository repository)
            : base(service, repository)
        {
            Title = "payment_options_modal_payee_name".Localize();
            // The command stays disabled until a non-blank name is set, for example by the payee
            // setter.
            UpdateUserCommand.Enabled = false;
            UpdateUserCommand.Title = "payment_options_modal_payee_name".Localize();
            Header = "payment_options_modal_payee_name".Localize();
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
                // The Name setter recomputes the command state from the loaded PayeeName; value
                // must be non-null.
                Name = value.PayeeName;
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
                // The command is enabled only for non-blank text, so "" or "   " keeps it
                // disabled.
                UpdateUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
                SetProperty(ref name, value);
            }
        }

        protected override async Task DoUpdate()
        {
            payee.PayeeName = Name;
            await UpdatePayee(payee);
            // The screen closes only after the awaited save finishes, so an exception there leaves
            // it open.
            await _navigationService.Close(this);
        }
    }
}
