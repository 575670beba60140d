/*
 * Shows one scheduled bill payment as a list of review rows and lets the user change its
 * from-account, date and amount, resubmit it, or delete it. Prepare stores the payment, then
 * Initialize loads frequencies, payees and from-accounts in parallel, matches each against the
 * payment and builds the rows. Edits made on other screens come back as messenger messages that
 * replace single rows, while ManagePaymentContainer.Current holds the values AskUpdatePayment
 * sends. Deletion is a two-step exchange: a confirmation dialog is opened with a fresh Guid, and
 * the reply is only acted on when it carries that Guid. Payments whose withdraw date has passed
 * open read-only.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows.Input;
	using System.Collections.ObjectModel;
	using Extensions;
	using Messages;
	using MvvmCross.Core.ViewModels;
	using Models.API;
	using Models.API.BillPay;
	using Services.API.BillPay;
	using Services.Platform;
	using Services;
	using Models.API.BillPay.BillpayDates;
	using Models.API.BillPay.PaymentFrequency;
	using AddPayee;
	using Table;
	using Constants;
	using Utilities;
	using MvvmCross.Plugins.Messenger;
	using Dialogs;
	using Models.API.BillPay.AccountsFrom;
	using Models.API.BillPay.Payees;

	[Analytics("Bill Pay - Update Scheduled", "Bill Pay")]
	public class ManagePaymentViewModel : LoadableViewModel, IMvxViewModel<ManagePaymentParameters>
	{
		#region Public Properties
		public override string HelpKey => "BILLPAY_ACCOUNT_ADD_EDIT";
		#endregion

		#region Constructors
		public ManagePaymentViewModel(
			IBillPayService billPayService, 
			IBillPayeeAccountsRepository payeesRepository, 
			IMvxMessenger messenger, 
			IToastService toastService)
		{
			_billPayService = billPayService;
			_payeesRepository = payeesRepository;
			_messenger = messenger;
			_toastService = toastService;

			// The token returned by ManagePaymentContainer.Create is kept for the life of the view
			// model; the rest of the class reads and writes ManagePaymentContainer.Current.
			_container = ManagePaymentContainer.Create();

			Header = Services.StringServices.LocalizedString ( "PAYMENT_HEADER" );
			Subheader = Services.StringServices.LocalizedString ( "PAYMENT_SUBHEADER" );

			UpdateUserCommand = new AsyncUserCommand ( AskUpdatePayment, Services.StringServices.LocalizedString ( "PAYMENT_UPDATE" ) );
			DeleteUserCommand = new AsyncUserCommand ( ConfirmDelete, Services.StringServices.LocalizedString ( "PAYMENT_DELETE" ) );

			Title = Services.StringServices.LocalizedString ( "BILLPAY_EDIT_TITLE" );

			// Dispose unsubscribes these tokens by position 0 to 3, so the order of this list must
			// match the order used there.
			_subscriptionTokens = new List<MvxSubscriptionToken>
			{
				messenger.Subscribe<ReviewPayBillViewModel.FromAccountMessage> ( OnFromAccountMessage ),
				messenger.Subscribe<ReviewPayBillViewModel.PaymentDateMessage> ( OnDateMessage ),
				messenger.Subscribe<ReviewPayBillViewModel.PaymentAmountMessage> ( OnAmountMessage ),
				messenger.Subscribe<ConfirmDeleteMessage> ( OnDeleteConfirmation )
			};
		}
		#endregion

		#region Private Properties
		private readonly IBillPayService _billPayService;
		private readonly IBillPayeeAccountsRepository _payeesRepository;
		private readonly IMvxMessenger _messenger;
		private readonly IToastService _toastService;
		private readonly ManageContainerToken _container;
		private PendingPaymentInfo _paymentInfo;
		private PaymentFromAccount _fromAccount;
		private PaymentToAccount _toPayee;
		private PaymentFrequency _paymentFrequency;
		/// <summary>
		/// Sentinel frequency matched by DefaultID. Initialize swaps it for the server's equal
		/// instance, and UpdateRows compares against it to decide whether a number-of-payments row
		/// is shown.
		/// </summary>
		private PaymentFrequency _emptyFrequency = new PaymentFrequency { Id = PaymentFrequency.DefaultID };
		private IList<MvxSubscriptionToken> _subscriptionTokens;
		private bool _isPreview = false;
		private Guid _uuid;
		#endregion

		#region Bound Properties
		private string _header;
		public string Header
		{
			get
			{
				return _header;
			}
			set
			{
				SetProperty ( ref _header, value );
			}
		}

		private string _subheader;
		public string Subheader
		{
			get
			{
				return _subheader;
			}
			set
			{
				SetProperty ( ref _subheader, value );
			}
		}

		private UserCommand _deleteUserCommand;
		public UserCommand DeleteUserCommand
		{
			get
			{
				return _deleteUserCommand;
			}
			set
			{
				SetProperty ( ref _deleteUserCommand, value );
			}
		}

		private UserCommand _updateUserCommand;
		public UserCommand UpdateUserCommand
		{
			get
			{
				return _updateUserCommand;
			}
			set
			{
				SetProperty ( ref _updateUserCommand, value );
			}
		}

		private ObservableCollection<RowViewModel> _reviewItems = new ObservableCollection<RowViewModel> ( );
		public ObservableCollection<RowViewModel> ReviewItems
		{
			get
			{
				return _reviewItems;
			}
			set
			{
				SetProperty ( ref _reviewItems, value );
			}
		}

		/// <summary>
		/// A new command is built on each read. Rows created in preview mode have no OnSelected, so
		/// selecting them does nothing.
		/// </summary>
		public ICommand RowSelectedCommand => new MvxCommand<RowViewModel> ( row => row.OnSelected?.Invoke ( ) );
		#endregion

		#region Public Classes and Enums
		public class Parameters
		{
			public PendingPaymentInfo PaymentInfo { get; set; }
			public bool IsPreview { get; set; } = false;
		}

		private class ConfirmDeleteMessage : DeleteConfirmationMessage
		{
			public ConfirmDeleteMessage ( object sender, bool value, Guid uuid ) : base ( sender, value, uuid )
			{
			}
		}

		/// <summary>
		/// Besides naming the rows, each value is the index that UpdateRows passes for that row:
		/// FromTo 0, Date 1, Amount 2, Frequency 3, NumberOfPayments 4, Memo 5.
		/// </summary>
		protected enum RowType
		{
			FromTo,
			Date,
			Amount,
			Frequency,
			NumberOfPayments,
			Memo
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Must run before Initialize: UpdateRows and the matching predicates dereference
		/// _paymentInfo without a null check.
		/// </summary>
		public void Prepare ( ManagePaymentParameters parameter )
		{
			_paymentInfo = parameter.PaymentInfo;
			_isPreview = parameter.IsPreview;
		}

		public override void Dispose ( )
		{
			base.Dispose ( );

			_messenger.Unsubscribe<ReviewPayBillViewModel.FromAccountMessage> ( _subscriptionTokens [ 0 ] );
			_messenger.Unsubscribe<ReviewPayBillViewModel.PaymentDateMessage> ( _subscriptionTokens [ 1 ] );
			_messenger.Unsubscribe<ReviewPayBillViewModel.PaymentAmountMessage> ( _subscriptionTokens [ 2 ] );
			_messenger.Unsubscribe<DeleteConfirmationMessage> ( _subscriptionTokens [ 3 ] );
		}

		/// <summary>
		/// The delete button stays disabled until DeletePayment either completes or re-enables it.
		/// The dialog gets the Guid and the full type name of ConfirmDeleteMessage so that its
		/// reply can be matched to this request.
		/// </summary>
		public async Task ConfirmDelete ( )
		{
			DeleteUserCommand.Enabled = false;

			_uuid = Guid.NewGuid ( );

			DeleteConfirmationDialogParameters parameters = new DeleteConfirmationDialogParameters ( Services.StringServices.LocalizedString ( "PAYMENT_CONFIRM_DELETE" ), _uuid, typeof ( ConfirmDeleteMessage ).FullName );

			await _navigationService.Navigate<DeleteConfirmationDialogViewModel, DeleteConfirmationDialogParameters> ( parameters );
		}
		#endregion

		#region Private and Protected Methods
		public override async Task Initialize ( )
		{
			await base.Initialize ( );

			// Compares calendar dates only, so a payment withdrawn yesterday is forced into
			// preview while one due today stays editable.
			if ( _paymentInfo != null && _paymentInfo.WithdrawDate.Date < DateTime.Now.Date )
			{
				_isPreview = true;
			}

			if ( _isPreview )
			{
				DeleteUserCommand.Hidden = true;
				UpdateUserCommand.Hidden = true;
				Subheader = string.Empty;
			}

			IsLoading = true;

			// The three requests are started before any of them is awaited, so they run
			// concurrently and Task.WhenAll waits for all three.
			var paymentFrequencyRequest = Load.Get ( )
						.Call<Models.API.BillPay.PaymentFrequency.Response> ( _billPayService.GetPaymentFrequency );

			var payeesRequest = Load.Get ( )
						.Call<bool, Models.API.BillPay.Payees.Response> ( _payeesRepository.FetchAccounts, false );

			var accountsRequest = Load.Get ( )
						.Call<Models.API.BillPay.AccountsFrom.Response> ( _billPayService.AccountsFrom );

			await Task.WhenAll ( paymentFrequencyRequest, payeesRequest, accountsRequest );

			IsLoading = false;

			if ( accountsRequest.Result.IsSuccess )
			{
				//Get from account
				AccountFrom account = accountsRequest.Result.Value.Accounts.Where ( PaidFromSameAccount ).SingleOrDefault ( );

				_fromAccount = new PaymentFromAccount ( account != null ? account.Description : "" );
				_fromAccount.AccountId = account != null ? account.Description : "";
			}

			//Get into payee
			BillPayee billPayee = payeesRequest.Result.IsSuccess ? payeesRequest.Result.Value.Accounts.Where ( PaidToSamePayee ).SingleOrDefault ( ) : null;

			if ( billPayee != null )
			{

				string payeeName = string.IsNullOrEmpty ( billPayee.NickName ) ? billPayee.PayeeName : billPayee.NickName;

				_toPayee = new PaymentToAccount ( payeeName );

				_toPayee.PayeeId = billPayee.PayeeId;

				// Dates depend on the payee id, so they can only be fetched after a payee has
				// matched. With no payee, DateInfo is left unset and OnToPaymentDateSelected will
				// not navigate.
				Result<Models.API.BillPay.BillpayDates.Response> dateResult = await Load.Get ( ).WithOptions ( Load.ProxyOptions.EnabledLoadableProperty ( this ) )
					.Call<string, Models.API.BillPay.BillpayDates.Response> ( _billPayService.BillpayDates, _toPayee.PayeeId );

				if ( dateResult.IsSuccess )
				{
					ManagePaymentContainer.Current.DateInfo = dateResult.Value.DateInfo;
				}
			}

			if ( paymentFrequencyRequest.Result.IsSuccess )
			{
				if ( paymentFrequencyRequest.Result.Value != null )
				{
					if ( paymentFrequencyRequest.Result.Value.Frequencies != null )
					{
						// Finds the server's frequency equal to the sentinel and makes it the
						// container's current frequency. If there is none, the locally built
						// sentinel stays in use.
						var indexOfPreselected = paymentFrequencyRequest.Result.Value.Frequencies.IndexOf ( _emptyFrequency );

						if ( indexOfPreselected >= 0 )
						{
							_emptyFrequency = paymentFrequencyRequest.Result.Value.Frequencies [ indexOfPreselected ];
							ManagePaymentContainer.Current.CurrentFrequency = _emptyFrequency;
						}

						// Matches on the text form of the payment's frequency, so a Frequency of 2
						// matches an entry whose Value is "2".
						_paymentFrequency = paymentFrequencyRequest.Result.Value.Frequencies.Where ( PaymentFrequencySame ).SingleOrDefault ( );
					}
				}
			}

			// The placeholder ensures UpdateRows never reads a null frequency. It is still
			// compared with the sentinel, so unless it equals it, the number-of-payments row
			// appears.
			if ( _paymentFrequency == null )
			{
				_paymentFrequency = new SelvaVan.Core.Models.API.BillPay.PaymentFrequency.PaymentFrequency
				{
					DisplayValue = "",
					Id = "0",
					Value = "0"
				};
			}

			UpdateRows ( );
		}

		private async void OnDeleteConfirmation ( ConfirmDeleteMessage msg )
		{
			await DeletePayment ( msg );
		}

		private async Task DeletePayment ( DeleteConfirmationMessage msg )
		{
			// A reply without this request's Guid, for example a cancel, only re-enables the
			// delete button.
			if ( !msg.IsConfirmed ( _uuid ) )
			{
				DeleteUserCommand.Enabled = true;
				return;
			}

			Result<StringResponse> deletePendingResult = await Load.Get ( ).WithOptions ( Load.ProxyOptions.EnabledLoadableProperty ( this ) )
					.Call<string, BaseAPIRequest, StringResponse> ( _billPayService.DeletePendingPayment, _paymentInfo.PaymentId, BaseAPIRequest.Empty );

			// The delete counts as successful only when the call did not fail and its first
			// response message is of the toast type; anything else re-enables the button and stays
			// on screen.
			if ( !deletePendingResult.IsError && deletePendingResult.Value.Messages [ 0 ].Type == ResponseMessage.ToastMessageType )
			{
				_uuid = Guid.Empty;
			}
			else
			{
				DeleteUserCommand.Enabled = true;
				return;
			}

			_messenger.Publish ( new PaymentDeletedMessage ( this, _paymentInfo.PaymentId ) );

			// The toast is queued for when the previous screen resumes, since this one closes
			// right after.
			RegisterOnResumeAction ( DisplayToast );

			await _navigationService.Close ( this );
		}

		protected async void OnFromAccountSelected ( )
		{
			await _navigationService.Navigate<EditPayFromViewModel> ( );
		}

		protected async void OnToPaymentDateSelected ( )
		{
			if ( ManagePaymentContainer.Current.DateInfo == null )
			{
				return;
			}

			await _navigationService.Navigate<EditPaymentDateViewModel> ( );
		}

		protected async void OnAmountToPaySelected ( )
		{
			await _navigationService.Navigate<EditAmountViewModel> ( );
		}

		protected void OnFromAccountMessage ( ReviewPayBillViewModel.FromAccountMessage fromMessage )
		{
			// The from/to row is always at index 0. If that slot holds another row type, the
			// message is ignored.
			var row = ReviewItems [ 0 ] as FromToRowViewModel<PaymentFromAccount, PaymentToAccount>;
			if ( row == null )
			{
				return;
			}

			var fromAccount = new PaymentFromAccount ( fromMessage.FromAccount.FromDescription );
			fromAccount.AccountId = fromMessage.FromAccount.AccountId;

			row.FromAccount = fromAccount;
		}

		private void UpdateRows()
		{
			var toFromRow = new FromToRowViewModel<PaymentFromAccount, PaymentToAccount>(_fromAccount, _toPayee,
				null, null, true);

			toFromRow.ToAccountEnabled = false;

			if (_isPreview)
			{
				toFromRow.FromAccountEnabled = false;
			}
			else
			{
				toFromRow.FromAccountEnabled = true;
				toFromRow.FromAccountSelectedAction = OnFromAccountSelected;
			}

			ReviewItems.AddOrUpdateValue(toFromRow, 0);

			// Seeds the container date with the original withdraw date, so AskUpdatePayment sends
			// it unchanged unless the date screen writes a new one.
			ManagePaymentContainer.Current.PaymentDate = _paymentInfo.WithdrawDate;

			var paymentDateRow = new ReviewPayBillViewModel.PaymentRowViewModel(null, _paymentInfo.WithdrawDate, ManagePaymentContainer.Current.ExpectedDeliveryDate);

			paymentDateRow.WithdrawTitle = Services.StringServices.LocalizedString ( "PAYMENT_WITHDRAW_DATE" );

			if (_isPreview)
			{
				paymentDateRow.Enabled = false;
			}
			else
			{
				paymentDateRow.OnSelected = OnToPaymentDateSelected;
			}
			ReviewItems.AddOrUpdateValue(paymentDateRow, (int) RowType.Date);

			var amountRow = new ReviewPayBillViewModel.BillPayeeAmountRowViewModel(null, _paymentInfo.Amount);
			if (_isPreview)
			{
				amountRow.Enabled = false;
			}
			else
			{
				amountRow.OnSelected = OnAmountToPaySelected;
			}
			ReviewItems.AddOrUpdateValue(amountRow, (int) RowType.Amount);

			ReviewItems.AddOrUpdateValue ( new ReviewPayBillViewModel.PayFrequencyRowViewModel ( null, _paymentFrequency, false ), (int) RowType.Frequency );

			// The number-of-payments row is only added for a real frequency. Without it, the memo
			// row takes index 4 instead of 5.
			if ( !_paymentFrequency.Equals ( _emptyFrequency ) )
			{
				ReviewItems.AddOrUpdateValue(new ReviewPayBillViewModel.NumberOfPaymentsRowViewModel(null, _paymentInfo.NumberOfPayments, false), (int)RowType.NumberOfPayments);
			}

			var memoRow = new ReviewPayBillViewModel.MemoRowViewModel ( null, string.IsNullOrWhiteSpace ( _paymentInfo.Memo ) ? Constants.FormStrings.Optional : _paymentInfo.Memo, false );

			// On a rebuild the memo row is replaced where it already sits at the end; on the first
			// build it is appended, so it always stays last.
			if ( ReviewItems.IsTypeAtIndex ( typeof ( ReviewPayBillViewModel.MemoRowViewModel ), ReviewItems.Count - 1 ) )
			{
				ReviewItems.AddOrUpdateValue ( memoRow, ReviewItems.Count - 1 );
			}
			else
			{
				ReviewItems.Insert ( ReviewItems.Count, memoRow );
			}
		}

		protected void OnDateMessage ( ReviewPayBillViewModel.PaymentDateMessage dateMessage )
		{
			// Replaces the date row at index 1 (RowType.Date) and keeps it selectable, whatever
			// the preview setting.
			ReviewItems.AddOrUpdateValue ( new ReviewPayBillViewModel.PaymentRowViewModel ( OnToPaymentDateSelected, dateMessage.PaymentDate, dateMessage.ExpectedDeliveryDate ), 1 );
		}

		protected void OnAmountMessage ( ReviewPayBillViewModel.PaymentAmountMessage paymentAmount )
		{
			ReviewItems.AddOrUpdateValue ( new ReviewPayBillViewModel.BillPayeeAmountRowViewModel ( OnAmountToPaySelected, paymentAmount.PaymentAmount ), (int) RowType.Amount );
		}

		private async Task AskUpdatePayment ( )
		{
			ManagePaymentContainer current = ManagePaymentContainer.Current;

			// Container values win only when set: a null from-account or an amount of 0 or less
			// keeps the original, so with an original amount of 25 and a container amount of 0, 25
			// is sent. Memo, frequency and number of payments are always resent unchanged.
			_paymentInfo.FromAccount = current.FromAccount != null ? current.FromAccount.AccountId : _paymentInfo.FromAccount;
			_paymentInfo.WithdrawDate = current.PaymentDate;

			_paymentInfo.Amount = current.PaymentAmount > 0 ? current.PaymentAmount : _paymentInfo.Amount;

			var result = await Load.Post ( new Models.API.BillPay.AddEditRequest.Request
			{
				FromAccount = _paymentInfo.FromAccount,
				ToPayeeId = _paymentInfo.ToPayeeId,
				WithdrawDate = _paymentInfo.WithdrawDate,
				Amount = _paymentInfo.Amount,
				Memo = _paymentInfo.Memo,
				Frequency = (int) _paymentInfo.Frequency,
				NumberOfPayments = _paymentInfo.NumberOfPayments,
				PaymentId = _paymentInfo.PaymentId
			} ).WithOptions ( Load.ProxyOptions.EnabledLoadableProperty ( this ) )
				.Call<BooleanResponse> ( _billPayService.SubmitPayment );

			// On failure nothing is published and the screen stays open.
			if ( result.IsSuccess )
			{
				_messenger.Publish ( new PaymentUpdatedMessage ( this, _paymentInfo, _paymentFrequency ) );

				await _navigationService.Close ( this );

				RegisterOnResumeAction ( DisplayEditPaymentToast );
			}
		}

		private bool PaidFromSameAccount ( AccountFrom account )
		{
			return account.AccountId.Equals ( _paymentInfo.FromAccount );
		}

		private bool PaidToSamePayee ( BillPayee payee )
		{
			return payee.PayeeId.Equals ( _paymentInfo.ToPayeeId );
		}

		/// <summary>
		/// Converts the payment's frequency with ToString before comparing it with the string
		/// Value.
		/// </summary>
		private bool PaymentFrequencySame ( PaymentFrequency frequency )
		{
			return _paymentInfo.Frequency.ToString ( ).Equals ( frequency.Value );
		}

		private void DisplayToast ( )
		{
			_toastService.ShowToast ( Constants.PaymentStrings.PaymentDeletedString );
		}

		private void DisplayEditPaymentToast ( )
		{
			_toastService.ShowToast ( Services.StringServices.LocalizedString ( "PAYMENT_UPDATED" ) );
		}
		#endregion
	}
}
