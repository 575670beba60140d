/*
 * Adds the single-text-field contract to the payee edit base: Hint and Value raise change
 * notifications through SetProperty. Value is virtual so a subclass can route it to its own
 * property, as the account number editor does.
 */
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
	public abstract class BaseFieldEntryEditPayeeViewModel : BaseEditPayeeViewModel, IFieldEntryViewModel<string>
	{
		// IFieldEntryViewModel<string> implementation
		string _hint;
		public string Hint
		{
			get => _hint;
			set => SetProperty(ref _hint, value);
		}

		string _value;
		/// <summary>
		/// Subclasses that override this may bypass the _value field entirely.
		/// </summary>
		public virtual string Value
		{
			get => _value;
			set => SetProperty(ref _value, value);
		}

		public BaseFieldEntryEditPayeeViewModel(IBillPayService service, IBillPayeeAccountsRepository repository) : base(service, repository)
		{
		}
	}
}
