/*
 * Builds and submits the review screen for a funds transfer made step by step. Each step's message
 * handler adds, replaces or removes a typed row in the inherited ReviewItems list, using the
 * RowType indexes or the position of neighbouring rows. Tapping a row clears later rows and
 * navigates back to that step. The submit command posts a request built from
 * TransferContainer.Current, refreshes accounts, sends analytics, then shows the success screen
 * and closes. The disclaimer text fetched in Initialize feeds the agreement row that a prior-year
 * transfer adds, and that row's checkbox drives whether the submit command is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Configuration;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using Newtonsoft.Json;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.Transfer.SubmitTransfer;
using ModernHttpClient;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    /// <summary>
    /// Review step of the transfer workflow; every value it shows is read from messages or from the
    /// shared TransferContainer.Current, never from its own inputs.
    /// </summary>
    [Analytics("Transfer - Review Transfer", "Transfer")]
    public class ReviewTransferViewModel : WorkflowReviewViewModel
    {
        #region Properties

        private readonly ITransferService transferService;
		private readonly IConfigurationService configurationService;
		private readonly IAccountsRepository accountsRepository;
		private readonly WorkflowContainerToken workflowContainerToken;

		public override string HelpKey => "help.transfer.review";

		private MvxAsyncCommand showReviewTransferCommand;

		/// <summary>
		/// Bound command that restarts the flow at the from-account step, the first step of the
		/// workflow.
		/// </summary>
		public MvxAsyncCommand ShowReviewTransferCommand
		{
			get { return showReviewTransferCommand; }
			private set { showReviewTransferCommand = value; }
		}

		/// <summary>
		/// Values are cast to int and used as ReviewItems positions, so FromTo is index 0,
		/// WithdrawPost 1, Amount 2 and ApplyToYear 3; the handlers and ClearReview calls depend on
		/// this order.
		/// </summary>
		public enum RowType
		{
			FromTo,
			WithdrawPost,
			Amount,
			ApplyToYear,
			Memo,
			Disclaimer
		}

		/// <summary>
		/// Carries the chosen source account; its handler replaces row 0 with a new from/to row,
		/// which drops any destination shown there.
		/// </summary>
		public class FromTransferAccountMessage : AldevoMessage<TransferAccountInfo>
		{
			public TransferAccountInfo FromAccount => MessageObject;

			public FromTransferAccountMessage(object sender, TransferAccountInfo fromAccount) : base(sender, fromAccount)
			{
			}
		}

		/// <summary>
		/// Carries the chosen destination; it only updates an existing from/to row and is ignored
		/// when row 0 is any other row type.
		/// </summary>
		public class ToTransferAccountMessage : AldevoMessage<TransferAccountInfo>
		{
			public TransferAccountInfo ToAccount => MessageObject;

			public ToTransferAccountMessage(object sender, TransferAccountInfo toAccount) : base(sender, toAccount)
			{
			}
		}

		/// <summary>
		/// Packs both dates into one value because the message base class carries a single payload
		/// object.
		/// </summary>
		public struct WithdrawPostDatePayload
		{
			public readonly DateTime WithdrawDate;
			public readonly DateTime PostDate;

			public WithdrawPostDatePayload(DateTime withdrawDate, DateTime postDate)
			{
				WithdrawDate = withdrawDate;
				PostDate = postDate;
			}
		}

		public class WithdrawDateTransferMessage : AldevoMessage<WithdrawPostDatePayload>
		{
			public DateTime WithdrawDate => MessageObject.WithdrawDate;
			public DateTime PostDate => MessageObject.PostDate;

			public WithdrawDateTransferMessage(object sender, DateTime withdrawDate, DateTime postDate) : base(sender, new WithdrawPostDatePayload(withdrawDate, postDate))
			{
			}
		}

		public class TransferAmountMessage : AldevoMessage<decimal>
		{
			public decimal TransferAmount => MessageObject;

			public TransferAmountMessage(object sender, decimal transferAmount) : base(sender, transferAmount)
			{
			}
		}

		public class TransferMemoMessage : AldevoMessage<string>
		{
			public string Memo => MessageObject;

			public TransferMemoMessage(object sender, string memo) : base(sender, memo)
			{
			}
		}

		public class ApplyToYearMessage : AldevoMessage<TransferContainer.ApplyToYearType>
		{
			public TransferContainer.ApplyToYearType ApplyToYear => MessageObject;

			public ApplyToYearMessage(object sender, TransferContainer.ApplyToYearType type) : base(sender, type)
			{
			}
		}

		public class WithdrawPostRowViewModel : RowViewModel, IWithdrawPostViewModel
		{
			private string withdrawDate;

			public string WithdrawDate
			{
				get => withdrawDate;
				private set => SetProperty(ref withdrawDate, value);
			}

			private string postDate;

			public string PostDate
			{
				get => postDate;
				private set => SetProperty(ref postDate, value);
			}

			private string withdrawTitle;

			public string WithdrawTitle
			{
				get => withdrawTitle;
				set => SetProperty(ref withdrawTitle, value);
			}

			private string postTitle;

			public string PostTitle
			{
				get => postTitle;
				set => SetProperty(ref postTitle, value);
			}

			public WithdrawPostRowViewModel(Action onSelected, DateTime withdrawDate, DateTime postDate,
				bool enabled = true) : base(onSelected, enabled)
			{
				WithdrawDate = FormatDate(withdrawDate);
				PostDate = FormatDate(postDate);
				// When both dates are equal the row uses the plain date labels; when they differ
				// it uses the separate withdraw and post titles.
				if (withdrawDate.Equals(postDate))
				{
					WithdrawTitle = StringServices.LocalizedString("WithdrawTitleViewModel.WithdrawDate");
					PostTitle = StringServices.LocalizedString("WithdrawTitleViewModel.PostDate");
				}
				else
				{
					WithdrawTitle = StringServices.LocalizedString("WithdrawTitleViewModel.TitleWithdraw");
					PostTitle = StringServices.LocalizedString("WithdrawTitleViewModel.TitlePost");
				}
			}

			private string FormatDate(DateTime date)
			{
				// Short weekday name followed by the culture's short date pattern, both from the
				// current culture.
				return date.ToString("ddd") + " " + date.ToString("d");
			}
		}

		/// <summary>
		/// Checkbox row for the prior-year disclaimer; selecting the row toggles Agreed.
		/// </summary>
		public class AgreeRowViewModel : RowViewModel
		{
			private string agreeText;

			public string AgreeText
			{
				get => agreeText;
				set => SetProperty(ref agreeText, value);
			}

			private bool agreed;

			public bool Agreed
			{
				get => agreed;
				set
				{
					// Publishes on every set, even when the value does not change, so each toggle
					// re-evaluates the submit command's visibility in OnAgreedMessage.
					SetProperty(ref agreed, value);
					Mvx.Resolve<IMvxMessenger>().Publish(new AgreedMessage(this, value));
				}
			}

			public AgreeRowViewModel(string text) : base(true, false)
			{
				AgreeText = text;
				OnSelected = () => Agreed = Agreed == false;
			}
		}

		public class AgreedMessage : AldevoMessage<bool>
		{
			public bool Agreed => MessageObject;

			public AgreedMessage(object sender, bool agreed) : base(sender, agreed)
			{
			}
		}

		/// <summary>
		/// Amount row whose displayed Value always follows TransferAmount.
		/// </summary>
		public class TransferAmountRowViewModel : NameValueRowViewModel
		{
			private decimal transferAmount;

			public decimal TransferAmount
			{
				get => transferAmount;
				set
				{
					SetProperty(ref transferAmount, value);
					// Always formats in US English currency whatever the device culture, e.g.
					// 1234.5 becomes "$1,234.50".
					Value = transferAmount.ToString("C", Culture.USEnglish);
				}
			}

			public TransferAmountRowViewModel(Action onSelected, decimal transferAmount, bool enabled = true) : base(onSelected,
				StringServices.LocalizedString("TransferAmount"), transferAmount.ToString("C", Culture.USEnglish), enabled, Image.blue_transfer_arrow)
			{
				TransferAmount = transferAmount;
			}
		}

		public class ApplyToYearRowViewModel : NameValueRowViewModel
		{
			public ApplyToYearRowViewModel(Action onSelected, TransferContainer.ApplyToYearType type)
				: base(onSelected, StringServices.LocalizedString("TransferReviewTitle.DatesubHeader"), "", true, Image.blue_right_chevron)
			{
				// Only LastYear shows the yes text; any other choice shows no.
				if (type == TransferContainer.ApplyToYearType.LastYear)
				{
					Value = StringServices.LocalizedString("Transfer.ApplyToYearType.YES");
				}
				else
				{
					Value = StringServices.LocalizedString("Transfer.ApplyToYearType.NO");
				}
			}
		}

		public class MemoRowViewModel : NameValueRowViewModel, IMemoRowViewModel
		{
			public MemoRowViewModel(Action onSelected, string name, string value) : base(onSelected, name, value, true, Image.blue_memo)
			{
				
			}
		}

        #endregion

        #region Constructors

        /// <summary>
        /// The container is created here, before Initialize, so the steps of this flow share a new
        /// TransferContainer.
        /// </summary>
        public ReviewTransferViewModel(ITransferService transferService, IConfigurationService configurationService, IAccountsRepository accountsRepository)
        {
	        this.transferService = transferService;
	        this.configurationService = configurationService;
	        this.accountsRepository = accountsRepository;
			workflowContainerToken = TransferContainer.Create();
			ShowReviewTransferCommand = new MvxAsyncCommand(ShowTransferFrom);
        }

        public override async Task Initialize()
		{
			// Created before the subscriptions below because the Agreed and finalize handlers set
			// Hidden on this command.
			CompleteReviewUserCommand = new AsyncUserCommand(ProcessTransfer, StringServices.LocalizedString("TransferReviewTitle.Title"), true, true);
			Title = StringServices.LocalizedString("TransferReviewTitle.Title");
			Header = StringServices.LocalizedString("TransferReviewTitle.Header");
			ReviewLandingHeader = StringServices.LocalizedString("TransferReviewTitle.Header");
			Subheader = StringServices.LocalizedString("TransferReviewTitle.Subheader");
			ReviewTitle = StringServices.LocalizedString("TransferReviewTitle.ReviewTitle");
			ReviewLandingDetail = StringServices.LocalizedString("TransferReviewTitle.LandingDetail");

			// Tokens are kept in Subscriptions because MvvmCross drops a subscription once its
			// token is no longer referenced.
			Subscriptions = new List<MvxSubscriptionToken>
			{
				Messenger.Subscribe<FromTransferAccountMessage>(OnFromTransferAccountMessage),
				Messenger.Subscribe<ToTransferAccountMessage>(OnToTransferAccountMessage),
				Messenger.Subscribe<WithdrawDateTransferMessage>(OnWithdrawDateTransferMessage),
				Messenger.Subscribe<TransferAmountMessage>(OnTransferAmountMessage),
				Messenger.Subscribe<TransferMemoMessage>(OnTransferMemoMessage),
				Messenger.Subscribe<ApplyToYearMessage>(OnAppliedToWhichYearMessage),
				Messenger.Subscribe<AgreedMessage>(OnAgreedMessage)
			};

			var response = await Load.Get()
				.WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call(configurationService.GetDisclaimers);

			// On failure DisclaimerText stays null, and a later prior-year choice builds its
			// agreement row with null text.
			if (response.IsSuccess)
			{
				DisclaimerText = response.Value.PycText;
			}

			await base.Initialize();
		}

		private async Task ShowTransferFrom()
		{
			await _navigationService.Navigate<TransferFromViewModel>();
		}

	    /// <summary>
	    /// Submits the transfer described by TransferContainer.Current and leaves the review screen
	    /// on success.
	    /// </summary>
	    private async Task ProcessTransfer()
	    {
		    IsLoading = true;
		    // Disabled before the awaited post so a second tap cannot send a duplicate transfer;
		    // only the failure branch turns it back on.
		    CompleteReviewUserCommand.Enabled = false;
		    var workflow = TransferContainer.Current;
		    var response = await Load.Post(new Request
		    {
				SourceAccount = workflow.FromAccount,
				DestinationAccount = workflow.ToAccount,
				Amount = workflow.TransferAmount,
				Memo = workflow.Memo,
				TransferDate = workflow.WithdrawDate,
				SubAccountId = workflow.ToSubAccountID,
				IsPriorYear = workflow.ApplyToYear == TransferContainer.ApplyToYearType.LastYear
			})
				.Call(transferService.SubmitTransfer);

		    if (response.IsSuccess)
		    {
			    var immediate = false;
			    // Immediate only when withdraw and post dates are equal and the withdraw date is
			    // today; a same-day pair in the future or a gap between the dates selects the
			    // posted message.
			    if(TransferContainer.Current.WithdrawDate == TransferContainer.Current.PostDate && TransferContainer.Current.WithdrawDate.Date == DateTime.Today)
					immediate = true;

			    // Refreshes cached account data so screens shown after success reflect the new
			    // balances.
			    await accountsRepository.UpdateAccounts().ConfigureAwait(false);

				// send analytics
				var dictionary = new Dictionary<string,string> {{"FromAccountId", TransferContainer.Current.FromAccount.AccountId}, { "ToAccountId", TransferContainer.Current.ToAccount.AccountId }};
				_analyticsService.SendEvent("CashOutAnalytics", "transfer", null, dictionary);
				_analyticsService.SendScreenName("TransferConfimed", "Transfer Submitted");

				// Navigate to Success Screen
				var successParam = new SuccessParameters(immediate ? StringServices.LocalizedString("Transfer.SuccesMessage") : StringServices.LocalizedString("Transfer.SuccesMessagePosted"));
				await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(successParam).ConfigureAwait(false);

				// Closes the review after the success screen is pushed; IsLoading is reset below
				// only after both navigations finish.
				await _navigationService.Close(this).ConfigureAwait(false);
	        }
		    else
		    {
			    CompleteReviewUserCommand.Enabled = true;
		    }

			IsLoading = false;
	    }

		private string disclaimerText;

		public string DisclaimerText
		{
			get => disclaimerText;
			set => SetProperty(ref disclaimerText, value);
		}

        #endregion
        #region Messages

        /// <summary>
        /// Replaces row 0 with a from/to row holding just the source; the destination comes later
        /// through OnToTransferAccountMessage.
        /// </summary>
        private void OnFromTransferAccountMessage(FromTransferAccountMessage message)
        {
	        ReviewItems.AddOrUpdateValue(new FromToTransferRowViewModel(message.FromAccount, FromTransferNavigationClick, ToTransferNavigationClick), (int) RowType.FromTo);
		}

	    private void OnToTransferAccountMessage(ToTransferAccountMessage message)
	    {
		    if(ReviewItems[(int) RowType.FromTo] is FromToTransferRowViewModel fromToTransferRow)
				fromToTransferRow.ToAccount = message.ToAccount;
	    }

	    private void OnWithdrawDateTransferMessage(WithdrawDateTransferMessage message)
        {
	        // The row is enabled only when the date is not limited to immediate transfers, which
	        // matches the early return in DateTransferNavigationClick.
	        ReviewItems.AddOrUpdateValue(new WithdrawPostRowViewModel(DateTransferNavigationClick, message.WithdrawDate, message.PostDate, TransferContainer.Current.DateInfo.IsImmediateOnly == false), (int) RowType.WithdrawPost);
		}

        /// <summary>
        /// Places the amount row directly after the last date row, or else after the from/to row,
        /// or else at the end of the list.
        /// </summary>
        private void OnTransferAmountMessage(TransferAmountMessage message)
        {
	        var item = new TransferAmountRowViewModel(AmountTransferNavigationClick, message.TransferAmount, true);

	        // Rows are matched by exact runtime type, so a subclass of a row type is not counted.
	        var dateIndexes = ReviewItems.Where(row => row.GetType().Equals(typeof(WithdrawPostRowViewModel))).ToList();
	        var fromToIndexes = ReviewItems.Where(row => row.GetType().Equals(typeof(FromToTransferRowViewModel))).ToList();

	        // E.g. with [FromTo, WithdrawPost] the row goes to index 2; with only [FromTo] it goes
	        // to index 1.
	        if(dateIndexes.Count > 0)
				ReviewItems.AddOrUpdateValue(item, ReviewItems.IndexOf(dateIndexes.Last()) + 1);
	        else if(fromToIndexes.Count > 0)
	        {
		        var oldAmountIndexes = ReviewItems.Where(row => row.GetType().Equals(typeof(TransferAmountRowViewModel))).ToList();
		        // Replaces the slot after the from/to row when an amount row already exists, and
		        // inserts otherwise so no row is overwritten.
		        if (oldAmountIndexes.Count > 0)
			        ReviewItems.AddOrUpdateValue(item, ReviewItems.IndexOf(fromToIndexes.Last()) + 1);
		        else
			        ReviewItems.Insert(ReviewItems.IndexOf(fromToIndexes.Last()) + 1, item);
	        }
	        else
		        ReviewItems.Insert(ReviewItems.Count, item);
		}

        /// <summary>
        /// Adds the apply-to-year row after the amount row, then adds or removes the agreement row
        /// to match the chosen year.
        /// </summary>
        private void OnAppliedToWhichYearMessage(ApplyToYearMessage message)
        {
	        // No action is passed, so RowSelectedCommand does nothing when this row is tapped.
	        var item = new ApplyToYearRowViewModel(null, message.ApplyToYear);
	        var amountIndexes = ReviewItems.Where(row => row.GetType().Equals(typeof(TransferAmountRowViewModel))).ToList();

	        if (amountIndexes.Count > 0)
		        ReviewItems.AddOrUpdateValue(item, ReviewItems.IndexOf(amountIndexes.Last()) + 1);
	        else
		        ReviewItems.Insert(ReviewItems.Count, item);

	        // A prior-year transfer needs agreement to the disclaimer, so the agreement row goes
	        // after the memo row if present, otherwise at the end.
	        if (message.ApplyToYear == TransferContainer.ApplyToYearType.LastYear)
	        {
				var agreeLine = new AgreeRowViewModel(DisclaimerText);
				var hasMemo = ReviewItems.Where(row => row.GetType().Equals(typeof(MemoRowViewModel))).ToList();
				if(hasMemo.Count > 0)
					ReviewItems.AddOrUpdateValue(agreeLine, ReviewItems.IndexOf(hasMemo.Last()) + 1);
				else
					ReviewItems.Insert(ReviewItems.Count, agreeLine);

				// A prior-year choice also removes the last date-step row of type
				// TransferDateViewModel, if one is in the list.
				var hasDate = ReviewItems.Where(row => row.GetType().Equals(typeof(TransferDateViewModel))).ToList();
				if(hasDate.Count > 0)
					ReviewItems.Remove(hasDate.Last());
	        }
	        else
	        {
		        // Choosing any other year removes the agreement row, so no stale disclaimer
		        // remains.
		        var hasAgree = ReviewItems.Where(row => row.GetType().Equals(typeof(AgreeRowViewModel))).ToList();
		        if(hasAgree.Count > 0)
			        ReviewItems.Remove(hasAgree.Last());
	        }
        }

        private void OnAgreedMessage(AgreedMessage message)
        {
	        // Hidden unless the user agreed and the amount is positive; e.g. agreed with an amount
	        // of 0 still hides the command.
	        CompleteReviewUserCommand.Hidden = message.Agreed == false ? true : (TransferContainer.Current.TransferAmount <= 0 ? true : false);
        }
        
		private void OnTransferMemoMessage(TransferMemoMessage message)
        {
	        // A memo row is shown only when both accounts are deposit accounts (shares). Any other
	        // pair leaves the list unchanged.
	        var toAccountType = TransferContainer.Current.ToAccount.AccountType;
	        // Only a Membership destination funded from a DepositAccount source gets a memo row.
	        if (toAccountType != TransferAccountType.Membership)
		        return;
	        if (TransferContainer.Current.FromAccount.AccountType != TransferAccountType.DepositAccount)
		        return;

	        // A blank or whitespace memo shows the optional placeholder instead of an empty value.
	        var item = new MemoRowViewModel(MemoTransferNavigationClick, StringServices.LocalizedString("TransferReviewTitle.Memo"), String.IsNullOrWhiteSpace(message.Memo) ? FormStrings.Optional : message.Memo);
	        var applyToYearIndexes = ReviewItems.Where(row => row.GetType().Equals(typeof(ApplyToYearRowViewModel))).ToList();
	        var amountIndexes = ReviewItems.Where(row => row.GetType().Equals(typeof(TransferAmountRowViewModel))).ToList();
	        // The memo row goes after the apply-to-year row when there is one, else after the
	        // amount row, else at the end.
	        if (applyToYearIndexes.Count > 0)
	        {
		        var memoRows = ReviewItems.Where(row => row.GetType().Equals(typeof(MemoRowViewModel))).ToList();
		        // An existing memo row is replaced at that slot, and a first memo row is inserted
		        // so the row there keeps its place.
		        if (memoRows.Count > 0)
			        ReviewItems.AddOrUpdateValue(item, ReviewItems.IndexOf(applyToYearIndexes.Last()) + 1);
		        else
			        ReviewItems.Insert(ReviewItems.IndexOf(applyToYearIndexes.Last()) + 1, item);
	        }
	        else if (amountIndexes.Count > 0)
	        {
		        var memoRows = ReviewItems.Where(row => row.GetType().Equals(typeof(MemoRowViewModel))).ToList();
		        if (memoRows.Count > 0)
			        ReviewItems.AddOrUpdateValue(item, ReviewItems.IndexOf(amountIndexes.Last()) + 1);
		        else
			        ReviewItems.Insert(ReviewItems.IndexOf(amountIndexes.Last()) + 1, item);
	        }
	        else
	        {
		        ReviewItems.Insert(ReviewItems.Count, item);
	        }
		}

		/// <summary>
		/// When the workflow is finalized the submit command is hidden until the first agreement
		/// row is checked, and shown when there is no agreement row.
		/// </summary>
		protected override void OnFinalizeMessage(FinalizeWorkflowMessage message)
		{
			var hasAgreeRows = ReviewItems.Where(row => row.GetType().Equals(typeof(AgreeRowViewModel))).ToList();

			if (hasAgreeRows.Count > 0)
			{
				CompleteReviewUserCommand.Hidden = ((AgreeRowViewModel)hasAgreeRows.ElementAt(0)).Agreed == false;
			}
			else
			{
				CompleteReviewUserCommand.Hidden = false;
			}

			// Clears the stored memo after the review is finalized.
			TransferContainer.Current.Memo = null;
        }

        #endregion

        #region IWorkflowViewModel implementation

        #region NavigationClick

        
        /// <summary>
        /// Returns to the to-account step after clearing review rows by the WithdrawPost index.
        /// </summary>
        private async void ToTransferNavigationClick()
		{
			ClearReview((int) RowType.WithdrawPost);
			await  _navigationService.Navigate<TransferToViewModel>();
		}

		/// <summary>
		/// Returns to the from-account step and blanks the destination on row 0; this assumes row 0
		/// is the from/to row, as the cast requires.
		/// </summary>
		private async void FromTransferNavigationClick()
		{
			ClearReview((int) RowType.WithdrawPost);

			((FromToTransferRowViewModel)ReviewItems[(int) RowType.FromTo]).ToAccount = null;

			await _navigationService.Navigate<TransferFromViewModel>();
		}
		
		private async void DateTransferNavigationClick()
		{
			// Ignored for immediate-only dates, since there is no date for the user to change.
			if (TransferContainer.Current.DateInfo.IsImmediateOnly) return;

			ClearReview((int) RowType.Amount);
			await _navigationService.Navigate<TransferDateViewModel>();
		}

		/// <summary>
		/// Returns to the amount step after clearing review rows by the ApplyToYear index.
		/// </summary>
		private async void AmountTransferNavigationClick()
		{
			ClearReview((int) RowType.ApplyToYear);
			await _navigationService.Navigate<TransferAmountViewModel>();
		}

		/// <summary>
		/// Only the memo step reopens; no review rows are cleared, because OnTransferMemoMessage
		/// replaces the existing memo row in place.
		/// </summary>
		private async void MemoTransferNavigationClick()
		{
			await _navigationService.Navigate<TransferMemoViewModel>();
		}

		#endregion

		/// <summary>
		/// A new command is built on each read; it runs the tapped row's OnSelected when set, so
		/// rows built with a null action do nothing.
		/// </summary>
		public override ICommand RowSelectedCommand => new MvxCommand<RowViewModel>(row => row.OnSelected?.Invoke());

		#endregion
    }
}
