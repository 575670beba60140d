/*
 * Base view model for screens that edit one field of a bill payee. Prepare takes the payee from
 * the navigation parameters and stores it through the virtual payee property, so a subclass can
 * copy out the field it edits. The update command built in the constructor runs the subclass's
 * DoUpdate, which in the shown subclass calls UpdatePayee. UpdatePayee sends every payee field in
 * one update request and shows loading while it waits. On success it tells the accounts repository
 * that payees changed, and it returns the response to the caller.
 */
using System;
using System.Threading.Tasks;

using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Core.ViewModels;

using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.ViewModels.Dialogs;
using static SelvaVan.Core.Utilities.Load;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
	public class BaseEditPayeeParameters
	{
		public BillPayee Payee;

		public BaseEditPayeeParameters(BillPayee payee)
		{
			Payee = payee;
		}
	}

	public abstract partial class BaseEditPayeeViewModel : LoadableViewModel, IFormViewModel, IMvxViewModel<BaseEditPayeeParameters>
	{
		BillPayee _payee;
		readonly IBillPayService _service;
		readonly IBillPayeeAccountsRepository _repository;

		/// <summary>
		/// Subclasses override this to react when Prepare assigns the payee, for example by copying
		/// one field into an editable property.
		/// </summary>
		protected virtual BillPayee payee {
			get => _payee;
			set => _payee = value;
		}
		public override string HelpKey => LocId.BillPay.EditPayee.Help;

		string _header;
		public virtual string Header
		{
			get => _header;
			set => _header = value;
		}

		string _subheader;
		public string Subheader
		{
			get => _subheader;
			set => _subheader = value;
		}

		AsyncUserCommand _updateUserCommand;

		/// <summary>
		/// Returns the same field as UpdateUserCommand, so replacing UpdateUserCommand also changes
		/// what this returns.
		/// </summary>
		public AsyncUserCommand CompleteUserCommand => _updateUserCommand;

		public AsyncUserCommand UpdateUserCommand
		{
			get => _updateUserCommand;
			set => SetProperty(ref _updateUserCommand, value);
		}

		/// <summary>
		/// The update command runs the subclass's DoUpdate; each subclass sets its title and enabled
		/// state.
		/// </summary>
		protected BaseEditPayeeViewModel(IBillPayService service, IBillPayeeAccountsRepository repository)
		{
			_service = service;
			_repository = repository;
			// DoUpdate is abstract, so the command always runs the concrete subclass's
			// implementation.
			_updateUserCommand = new AsyncUserCommand(DoUpdate);
		}

		protected abstract Task DoUpdate();

		protected async Task<Result> UpdatePayee(BillPayee payee)
		{
			IsLoading = true;
			UpdateUserCommand.Enabled = false;

			// The whole payee is re-sent, not just the edited field, so any other changes already
			// made to the payee object go with it.
			var response = await Post<SelvaVan.Core.Models.API.BillPay.AddPayee.Request>(new SelvaVan.Core.Models.API.BillPay.AddPayee.Request()
			{
				PayeeId = payee.PayeeId,
				PayeeName = payee.PayeeName,
				AddressLine1 = payee.AddressLine1,
				AddressLine2 = payee.AddressLine2,
				ZipCode = payee.ZipCode,
				City = payee.City,
				State = payee.State,
				NameOnAccount = payee.NameOnAccount,
				AccountNumber = payee.AccountNumber,
				Phone = payee.Phone,
				NickName = payee.NickName
			}).Call(_service.UpdatePayee);

			if (response.IsSuccess)
			{
				// Listeners are told to refresh only when the update succeeded.
				await _repository.NotifyAccountsUpdated();
			}

			// Loading and the command are restored on both success and failure, and the response
			// is returned so the caller can roll back its edit.
			IsLoading = false;
			UpdateUserCommand.Enabled = true;

			return response;
		}


		// IMvxViewModel<BaseEditPayeeParameters> implementation
		public void Prepare(BaseEditPayeeParameters parameter)
		{
			payee = parameter.Payee;
		}
	}
}
