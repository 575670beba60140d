/*
 * Edits a payee's account number. When the payee arrives, its number is copied into AccountNumber,
 * which the Value field entry also reads and writes. DoUpdate writes the new number into the payee
 * and sends the update. If the call fails it puts the old number back, and it closes the screen
 * either way.
 */
using System;
using System.Threading.Tasks;

using Cheesebaron.MvxPlugins.Settings.Interfaces;

using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.ViewModels.Dialogs;
using static SelvaVan.Core.Utilities.Load;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
	public class EditAccountNumberViewModel : BaseFieldEntryEditPayeeViewModel
	{
		public EditAccountNumberViewModel(IBillPayService service,
		        IBillPayeeAccountsRepository repository) : base(service, repository)
		{
			Title = StringServices.LocalizedString(LocId.BillPay.EditPayee.PayeeAccountNumberTitle);
			Header = StringServices.LocalizedString(LocId.Accounts.AccountNumber);
			// Stays disabled until AccountNumber is set, which first happens when Prepare assigns
			// the payee.
			UpdateUserCommand.Enabled = false;
			UpdateUserCommand.Title = StringServices.LocalizedString(LocId.Accounts.AccountNumber);
		}

		protected override BillPayee payee {
			get => base.payee;
			set {
				base.payee = value;
				AccountNumber = value.AccountNumber;
			}
		}

		public override string Value {
			get => AccountNumber;
			set => AccountNumber = value;
		}

		string _accountNumber;
		public string AccountNumber
		{
			get => _accountNumber;
			set {
				// Blank input such as "  " disables the update command.
				UpdateUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
				SetProperty(ref _accountNumber, value);
			}
		}

		/// <summary>
		/// Only the getter is overridden, so reads always return this header while assignments
		/// still go to the base field.
		/// </summary>
		public override string Header => StringServices.LocalizedString(LocId.BillPay.AddPayee.AccountNumberHeader);

		protected override async Task DoUpdate()
		{
			var originalAccountNumber = payee.AccountNumber;

			payee.AccountNumber = AccountNumber;

			var result = await UpdatePayee(payee);

			if (!result.IsSuccess)
			{
				// Restores the in-memory payee so it keeps the number the server still holds.
				payee.AccountNumber = originalAccountNumber;
			}

			await _navigationService.Close(this);
		}
	}
}
