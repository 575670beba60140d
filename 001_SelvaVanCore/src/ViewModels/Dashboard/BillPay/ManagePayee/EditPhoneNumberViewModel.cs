/*
 * Edits a bill payee's phone number. Setting the payee seeds Phone, and each Phone change, direct
 * or through Value, rechecks PhoneRegex to enable or disable UpdateUserCommand. DoUpdate writes a
 * stripped form back to the payee, saves it, then closes the screen.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services;
using System.Text.RegularExpressions;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{		
	public class EditPhoneNumberViewModel: BaseFieldEntryEditPayeeViewModel
	{

		/// <summary>
		/// Allows optional leading separators, then either ten digits where the area code and
		/// exchange start with 2-9 and the area code is not 555, or "+" with 11 to 13 digits and a
		/// non-zero first digit.
		/// </summary>
		public readonly Regex PhoneRegex = new Regex(@"^[\s\(\)-.]*(((?!555)[2-9]{1}[0-9]{2}[-\s\.\)]*[2-9]{1}[0-9]{2}[-\s\.]*[0-9]{4})|(\+[1-9][0-9]{10,12}))$");
        #region Constructor

		public EditPhoneNumberViewModel(IBillPayService service, IBillPayeeAccountsRepository repository) : base(service, repository)
		{
			Title = StringServices.LocalizedString("EDIT_PAYEE");
			Header = StringServices.LocalizedString("PHONE_NUMBER");
			UpdateUserCommand.Title = StringServices.LocalizedString("PHONE_NUMBER");
			Hint = StringServices.LocalizedString("PHONE_NUMBER_HINT");
			Subheader = StringServices.LocalizedString("PHONE_NUMBER_SUBHEADER");
		}
		#endregion

		#region Properties

		protected override BillPayee payee
		{
			get
			{
				return base.payee;
			}
			set
			{
				base.payee = value;
				Phone = value.Phone;
			}
		}

		public override string Value
		{
			get
			{
				return Phone;
			}
			set
			{
				Phone = value;
				RaisePropertyChanged("Value");
			}
		}

		string phone;
		public string Phone
		{
			get
			{
				return phone;
			}
			set
			{
				// The command state comes from the incoming value before it is stored, and null
				// fails as empty.
				UpdateUserCommand.Enabled = Validate(value ?? "");
				SetProperty(ref phone, value);
			}
		}

		#endregion

		#region ViewModel Methods

		public bool Validate(string value)
		{
			return PhoneRegex.Match(value ?? "").Success;
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			UpdateUserCommand.Enabled = Validate(Phone ?? "");
		}
		protected override async Task DoUpdate()
		{
			BillPayee payee = this.payee;
			// E.g. "(212) 555-1234" passes the regex and is saved as "2125551234".
			payee.Phone = this.Phone.Replace("(","").Replace(")","").Replace("-","").Replace(" ", "").Replace("+", "");

			await UpdatePayee(payee);

			await _navigationService.Close(this);
		}
		#endregion
	}
}
