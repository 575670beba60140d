/*
 * Collects a free-text comment about one transaction and posts it as an inquiry for the account
 * handed in at navigation. Prepare stores the transaction id and account before submission;
 * without an account, both the analytics screen event and the submit do nothing. Each change to
 * Value updates whether confirm is enabled and rebuilds the remaining-character hint. On success
 * the view model closes itself and then navigates to a success screen; on failure confirm is
 * re-enabled so the user can retry.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.TransactionInquiry;
using TransactionInquiry = SelvaVan.Core.Models.API.TransactionInquiry;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using static SelvaVan.Core.Extensions.FieldEntryExtension;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class InquireTransactionViewModel : LoadableViewModel
		, ICharacterLimitFieldEntryViewModel<string>, IFormViewModel, IMvxViewModel<InquireTransactionParameters>
	{
		private readonly IAccountService _service;
		private BaseAccountInfo _account;
		private string _transactionID;
		private AsyncUserCommand _completeUserCommand = AsyncUserCommand.Default;
		private string _hint;
		private string _value;

		public int CharacterLimit => 90;

		public override string HelpKey => ExternalLinks.CardInquiryFAQ;

		public string Header => StringServices.LocalizedString("InquireTransactionSubheader");

		public string Subheader => StringServices.LocalizedString("BeSureToIncludeInYourMessage");

		public AsyncUserCommand CompleteUserCommand
		{
			get { return _completeUserCommand; }
			set { SetProperty(ref _completeUserCommand, value); }
		}

		private static readonly string ofLimitFormat = StringServices.LocalizedString("OfLimittFormat");
		private static readonly string characterFormat = StringServices.LocalizedString("CharacterFormat");

		public string Hint
		{
			get { return _hint; }
			set { SetProperty(ref _hint, value); }
		}

		public string Value
		{
			get { return _value; }
			set
			{
				// SetProperty reports whether the value changed, so the enabled state and hint are
				// only recomputed on a real change.
				if (SetProperty(ref _value, value))
				{
					CompleteUserCommand.Enabled = !String.IsNullOrWhiteSpace(_value);
					var characterLeft = CharacterLimit - _value.Length;
					// For "abc" this gives 87 left and the plural form; only exactly 1 left uses
					// the singular format without the appended 's'.
					Hint = characterLeft + ofLimitFormat + (characterLeft == 1 ? characterFormat : characterFormat + 's');
				}
			}
		}

		public InquireTransactionViewModel(IAccountService service)
		{
			_service = service;
			Title = StringServices.LocalizedString("InquireTransaction");

			// Confirm starts disabled; the Value assignment below turns the initial empty text
			// into a hint showing all 90 characters left.
			CompleteUserCommand = new AsyncUserCommand(CompleteTask, StringServices.LocalizedString("Confirm"), false, false);
			Value = "";
		}

		public void Prepare(InquireTransactionParameters parameter)
		{
			_transactionID = parameter.TransactionID;
			_account = parameter.Info;
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			TriggerAnalytcisScreen();
		}

		public override void Resume()
		{
			base.Resume();
			TriggerAnalytcisScreen();
		}

		public void TriggerAnalytcisScreen()
		{
			if (_account != null)
			{
				Mvx.Resolve<IAnalyticsService>().SendScreenName("Inquire Transaction Screen", _account.AccountTypeDescription);
			}
		}

		private async Task CompleteTask()
		{
			// When the tuple's first item is true, submission stops here before any request is
			// built.
			var blacklist = this.HasBlacklist();
			if (blacklist.Item1)
			{
				return;
			}

			if (_account != null)
			{
				var request = new TransactionInquiry.Request();
				request.TransactionId = _transactionID;
				request.AccountId = _account.Id;
				request.Comment = MessageCenterUtil.RemoveSingleQuoteIfFirstLastCharacter(Value);
				// Confirm is disabled while the post is in flight to block duplicate submissions.
				CompleteUserCommand.Enabled = false;
				var result = await Load.Post(request)
									   .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
									   .Call(_service.Inquiry);
				// Only the failure path re-enables confirm; on success the screen is closed
				// instead.
				if (!result.IsSuccess)
				{
					CompleteUserCommand.Enabled = true;
					return;
				}
				Mvx.Resolve<IAnalyticsService>().SendScreenName("Inquiry Transaction Success Screen", "Success");
				var success = new SuccessParameters(StringServices.LocalizedString("InquiryTransactionSuccess"), 10);
				await CloseAndShowSuccess(success);
			}
		}

		private async Task CloseAndShowSuccess(SuccessParameters success)
		{
			// The close completes before navigating, so the success screen is not shown while this
			// one is still open.
			await _navigationService.Close(this).ConfigureAwait(false);
			await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(success).ConfigureAwait(false);
		}
	}
}
