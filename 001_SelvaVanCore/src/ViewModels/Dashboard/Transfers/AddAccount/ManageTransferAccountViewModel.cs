/*
 * Shows one transfer payee account as a list of name/value rows and offers delete, nickname edit
 * (external accounts) and deposit confirmation (pending accounts). Prepare hands the payee info to
 * InitParameter, which builds the rows and commands; Initialize then picks header text from the
 * same info, so Prepare must run first. Deleting is a two-step handshake: OnDeleteAccount opens a
 * confirmation dialog tagged with a fresh Guid, and DeleteTransferAccountConfirmation later acts
 * only on a messenger confirmation carrying that Guid. An accounts-updated message swaps in newer
 * payee info and rebuilds the rows.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.DeleteTransferAccount;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
	[Analytics("Transfer - Manage Account", "Transfer")]
	public class ManageTransferAccountViewModel : LoadableViewModel, IFormViewModel, IMvxViewModel<ManageTransferAccountParameters>
	{
		public override string HelpKey { get { return "TransferOverview"; } }

		#region LayoutProperties
		private AsyncUserCommand deleteAccountUserCommand;
		public AsyncUserCommand DeleteAccountUserCommand
		{
			get
			{
				return deleteAccountUserCommand;
			}
			set
			{
				SetProperty(ref deleteAccountUserCommand, value);
			}
		}

		/// <summary>
		/// Starts as AsyncUserCommand.Default rather than being left unset, and is replaced only
		/// when the payee status is INPROCESS.
		/// </summary>
		private AsyncUserCommand completeUserCommand = AsyncUserCommand.Default;
		public AsyncUserCommand CompleteUserCommand
		{
		    get
		    {
		        return completeUserCommand;
		    }
		    set
		    {
		        SetProperty(ref completeUserCommand, value);
		    }
		}

		/// <summary>
		/// Alias with no field of its own: reads and writes go through CompleteUserCommand, so both
		/// names share one command.
		/// </summary>
		public AsyncUserCommand ConfirmAccountUserCommand
		{
			get
			{
				return CompleteUserCommand;
			}
			set
			{
				CompleteUserCommand = value;
			}
		}

	    private ObservableCollection<NameValueRowViewModel> rows;
		public ObservableCollection<NameValueRowViewModel> Rows
		{
			get
			{
				return rows;
			}
			set
			{
				SetProperty(ref rows, value);
			}
		}

		private string header;
		public string Header
		{
			get
			{
				return header;
			}
			set
			{
				SetProperty(ref header, value);
			}
		}

		private string subheader;
		public string Subheader
		{
			get
			{
				return subheader;
			}
			set
			{
				SetProperty(ref subheader, value);
			}
		}
		#endregion

		#region Local Params

		/// <summary>
		/// Identifies the delete dialog currently awaiting an answer; regenerated for each dialog
		/// and reset after a successful delete so an old confirmation cannot match again.
		/// </summary>
		private Guid deleteIdentifier;
		private TransferPayeeInfo _transferPayeeInfo;

		/// <summary>
		/// A distinct message type lets this view model receive only transfer-account delete
		/// confirmations; its full type name is passed to the dialog in OnDeleteAccount.
		/// </summary>
		public class DeleteTransferAccountConfirmationMessage : DeleteConfirmationMessage
		{
		    public DeleteTransferAccountConfirmationMessage(object sender, bool confirmed, Guid identifier)
                : base(sender, confirmed, identifier)
		    {

		    }
		}

		private readonly ITransferAccountsRepository _transferAccountsRepository;
		private readonly ITransferService _transferService;
		private readonly IMvxMessenger _messenger;

		private readonly MvxSubscriptionToken _transferAccountsToken;
		private readonly MvxSubscriptionToken _deleteTransferAccountConfirmationToken;

		#endregion

		public ManageTransferAccountViewModel(
			ITransferAccountsRepository transferAccountsRepository, 
			ITransferService transferService,
			IMvxMessenger messenger
        )
		{
		    _transferAccountsRepository = transferAccountsRepository;
			_messenger = messenger;
			_transferService = transferService;	

			this.Title = StringServices.LocalizedString("Transfers_ManageTransferAccount");

			// Messages
			_transferAccountsToken = this._messenger.Subscribe<TransferAccountsUpdatedMesssage>(TransferAccounstUpdated);
			// The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
			// default and would be dropped once the token is collected.
			_deleteTransferAccountConfirmationToken = this._messenger.Subscribe<DeleteTransferAccountConfirmationMessage>(DeleteTransferAccountConfirmation);
		}

		public ICommand RowSelectedCommand
		{
			get
			{
				// A new command is built on each read; rows created without a callback leave
				// OnSelected null, so selecting them does nothing.
				return new MvxCommand<NameValueRowViewModel>(row => row.OnSelected?.Invoke());
			}
		}
    
		#region IMvxInitializeFromBundle
		public void Prepare(ManageTransferAccountParameters parameter)
		{
            InitParameter(parameter.PayeeInfo);
		}
		#endregion

        /// <summary>
        /// Also called again from TransferAccounstUpdated, so it must be able to rebuild rows and
        /// commands over existing ones.
        /// </summary>
        public void InitParameter(TransferPayeeInfo info)
        {
	        _transferPayeeInfo = info;

	        // External accounts get five rows; every other account type gets only the masked
	        // number and full name.
	        if (_transferPayeeInfo.TransferAccountType == TransferAccountType.External)
	        {
		        Rows = new ObservableCollection<NameValueRowViewModel>
		        {
			        new NameValueRowViewModel(StringServices.LocalizedString("Transfers_AccountType"),
				        _transferPayeeInfo.AccountType == "SECURE" ? StringServices.LocalizedString("Transfers_SecondaryAccount") : StringServices.LocalizedString("Transfers_PrimaryAccount"), false, Image.ExternalAccount),
			        new NameValueRowViewModel(StringServices.LocalizedString("Transfers_AccountRouting"),
				        _transferPayeeInfo.RoutingNumber, false, Image.Routing),
			        new NameValueRowViewModel(StringServices.LocalizedString("Transfers_AccountInstitutionName"),
				        _transferPayeeInfo.InstitutionName, false, Image.InstitutionName),
			        new NameValueRowViewModel(StringServices.LocalizedString("Transfers_AccountNumber"),
				        _transferPayeeInfo.AccountNumber.Mask(), false, Image.Shield),
			        new NameValueRowViewModel(OnEditAccount,
				        StringServices.LocalizedString("Transfers_AccountNickname"),
				        string.IsNullOrWhiteSpace(_transferPayeeInfo.AccountNickName)
					        ? StringServices.LocalizedString("Transfers_AccountNickname_Empty")
					        : _transferPayeeInfo.AccountNickName, true, Image.Nickname)
		        };
            }
	        else
	        {
		        Rows = new ObservableCollection<NameValueRowViewModel>
		        {
			        new NameValueRowViewModel(StringServices.LocalizedString("Transfers_ManageTransferAccount_PayeeAccountNumber"),
				        _transferPayeeInfo.AccountNumber.Mask(), false, Image.Shield),
			        new NameValueRowViewModel(StringServices.LocalizedString("Transfers_ManageTransferAccount_PayeeAccountName"),
				        _transferPayeeInfo.FullName, false, Image.Account)
		        };
	        }

            // The delete command is recreated on every call; for pending accounts the confirm
            // command is installed instead and delete is hidden.
            DeleteAccountUserCommand = new AsyncUserCommand(OnDeleteAccount, StringServices.LocalizedString("Transfers_ManageTransferAccount_DeleteAccount"));
	        if (_transferPayeeInfo.PayeeStatus == PayeeStatus.INPROCESS)
	        {
		        ConfirmAccountUserCommand = new AsyncUserCommand(OnConfirmAccount,
			        StringServices.LocalizedString("Transfers_ManageTransferAccount_ConfirmAccount"),
			        _transferPayeeInfo.PayeeStatus == PayeeStatus.INPROCESS); DeleteAccountUserCommand.Hidden = true;
	        }
        }

		/// <summary>
		/// INPROCESS is tested before account type, so a pending external account gets the Ready
		/// texts rather than the Closed ones.
		/// </summary>
		public async override Task Initialize()
        {
            await base.Initialize();

			if (_transferPayeeInfo.PayeeStatus == PayeeStatus.INPROCESS)
	        {
		        Header = StringServices.LocalizedString("Transfers_ExternalAccount_Ready_Title");
		        Subheader = StringServices.LocalizedString("Transfers_ExternalAccount_Ready_Subtitle");
	        }
	        else if (_transferPayeeInfo.TransferAccountType == TransferAccountType.External)
	        {
		        Header = StringServices.LocalizedString("Transfers_ExternalAccount_Closed_Title");
		        Subheader = StringServices.LocalizedString("Transfers_ExternalAccount_Closed_Subtitle");
	        }
	        else
	        {
		        Header = StringServices.LocalizedString("Transfers_NonTransferAccount_Closed_Title");
		        Subheader = StringServices.LocalizedString("Transfers_NonTransferAccount_Closed_Subtitle");
	        }
		}

		/// <summary>
		/// async void because it is passed to a row as a plain callback with no return value.
		/// </summary>
		private async void OnEditAccount()
		{
			await _navigationService.Navigate<TransferAccountNicknameViewModel, TransferAccountNicknameParameters>(
					new TransferAccountNicknameParameters(this._transferPayeeInfo.AccountNickName, this._transferPayeeInfo.PayeeId));
		}

		#region Actions
		private async Task OnDeleteAccount()
		{
			// The title falls back from nickname to full name to institution name; if all three
			// are blank, null is passed to the dialog.
			string title = null;
			if (!string.IsNullOrWhiteSpace(_transferPayeeInfo.AccountNickName))
			{
				title = _transferPayeeInfo.AccountNickName;
			}
			else if (!string.IsNullOrWhiteSpace(_transferPayeeInfo.FullName))
			{
				title = _transferPayeeInfo.FullName;
			}
			else if (!string.IsNullOrWhiteSpace(_transferPayeeInfo.InstitutionName))
			{
				title = _transferPayeeInfo.InstitutionName;
			}
			// A fresh Guid per dialog means a confirmation raised by an earlier dialog no longer
			// matches.
			this.deleteIdentifier = Guid.NewGuid();

			var deleteTransferAccountConfirmationparams = new DeleteConfirmationDialogParameters(
				title,
				deleteIdentifier,
				typeof(DeleteTransferAccountConfirmationMessage).FullName);

		    await _navigationService.Navigate<DeleteConfirmationDialogViewModel, DeleteConfirmationDialogParameters>(deleteTransferAccountConfirmationparams);
        }

		private async void DeleteTransferAccountConfirmation(DeleteConfirmationMessage message)
		{
			// Returns unless the message confirms the dialog identified by the current
			// deleteIdentifier.
			if (!message.IsConfirmed(deleteIdentifier))
			{
				return;
			}

			var result = await Load.Post(new Models.API.Transfer.DeleteTransferAccount.Request()
				{
					TransferAccountId = this._transferPayeeInfo.TransferAccountType == TransferAccountType.CREDIT_CARD ? this._transferPayeeInfo.AccountNumber : this._transferPayeeInfo.PayeeId,
					TransferAccountType = _transferPayeeInfo.TransferAccountType.ToString()
				})
				.WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call<BooleanResponse>(_transferService.DeleteTransferAccount);

			// On error the screen stays open and deleteIdentifier is kept unchanged.
			if (result.IsError)
			{
				return;
			}

			// The screen is closed before the repository is notified, and the notification uses
			// the payee id regardless of account type.
			deleteIdentifier = Guid.Empty;
			await _navigationService.Close(this);
			this._transferAccountsRepository.NotifyAccountDeleted(_transferPayeeInfo.PayeeId);
		}

		private async Task OnConfirmAccount()
		{
			// Only the payee id is passed on; the deposit confirmation screen works from that id
			// alone.
			await _navigationService.Navigate<ConfirmDepositViewModel, ConfirmDepositParameters>(new ConfirmDepositParameters(_transferPayeeInfo.PayeeId));
		}
		#endregion

		/// <summary>
		/// Removes both messenger subscriptions created in the constructor.
		/// </summary>
		public override void Dispose()
		{
			_messenger.Unsubscribe<TransferAccountsUpdatedMesssage>(_transferAccountsToken);
			_messenger.Unsubscribe<DeleteConfirmationMessage>(_deleteTransferAccountConfirmationToken);
		}

	    #region Messenger Events

	    private void TransferAccounstUpdated(TransferAccountsUpdatedMesssage obj)
	    {
		    // Before Prepare runs, _transferPayeeInfo is null and the id compared against is null;
		    // SingleOrDefault throws if two accounts share the same PayeeId.
		    var payeeInfo = obj.Accounts.Where(x => x.PayeeId == _transferPayeeInfo?.PayeeId).SingleOrDefault();

			if (payeeInfo != null)
			{
				// Rebuilds rows and commands from the newer info, but Header and Subheader stay as
				// Initialize set them, because Initialize is not rerun.
				this._transferPayeeInfo = payeeInfo;
				this.InitParameter(this._transferPayeeInfo);
			}
	    }

	    #endregion
    }
}
