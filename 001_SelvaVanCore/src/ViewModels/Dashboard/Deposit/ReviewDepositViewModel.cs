/*
 * Collects a mobile check deposit's amount, destination account and front and back check images
 * from messenger messages into review rows, then submits the deposit. Initialize subscribes to the
 * four message types. Each handler creates its row the first time it is called, at a fixed
 * position (0 for amount and account, 1 for front, 2 for back), and updates that row on later
 * messages. Tapping a row calls ClearReview(1) and navigates back to the matching entry screen.
 * CompleteReview posts a request built from DepositContainer.Current, refreshes accounts, shows a
 * success screen and closes this view model.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using System.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Deposit.Submit;
using SelvaVan.Core.Models.API.Account;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Messages;
using SelvaVan.Core.ViewModels.Table;
using System.Threading.Tasks;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
	[Analytics("Mobile Deposit - Review", "Deposit")]
	public class ReviewDepositViewModel : WorkflowReviewViewModel
	{
		/// <summary>
		/// Bundle key set to "true" when the scan screen is opened from this review.
		/// </summary>
		public const string IsFromReviewKey = "IsFromReview";

		private readonly ISessionRepository _sessionRepo;
		private readonly IDepositService _depositService;
		private readonly IAccountsRepository _accountsRepo;
		private readonly WorkflowContainerToken _containerToken;

		public override String HelpKey => HelpKeys.DepositReview;

		public MvxAsyncCommand ShowDepositCommand { get; private set; }

		/// <summary>
		/// Message code that CompleteReview looks for to pick the server's disposition text for the
		/// success screen.
		/// </summary>
		private const string depositDispositionMessage = "depositDispositionMessage";

		#region - ReviewDepositViewModel() -
		public ReviewDepositViewModel(IDepositService depositService, ISessionRepository sessionRepo, IAccountsRepository accountsRepo)
		{
			_containerToken = DepositContainer.Create();

			_accountsRepo = accountsRepo;
			_sessionRepo = sessionRepo;
			_depositService = depositService;
			// Opens the disclaimer screen until the session has accepted the deposit disclosure,
			// and the amount screen after that. With false for concurrent execution, a repeated
			// tap cannot start a second run while one is still running.
			ShowDepositCommand = new MvxAsyncCommand(async () =>
				{
					if (!_sessionRepo.AcceptedDepositDisclosure)
						await _navigationService.Navigate<DepositSessionDisclaimerViewModel>();
					else
						await _navigationService.Navigate<DepositAmountViewModel>();
				}, null, false);
		}
		#endregion

		#region - Task Initialize() -
		public override async Task Initialize()
		{
			await base.Initialize();

			ReviewTitle = StringServices.LocalizedString("TopCheckLabel");

			// subheader
			Subheader = StringServices.LocalizedString("AmountReviewLabel");
			
			Title = StringServices.LocalizedString("SubmitCheckLabel");
			CompleteReviewUserCommand = new AsyncUserCommand(CompleteReview, StringServices.LocalizedString("SubmitCheckLabel"), true, true);

			ReviewLandingDetail = StringServices.LocalizedString("TermsAndConditionsLandingDetailLabel");

			// Must run before the next line, so ReviewLandingHeader gets the value Header held
			// before it is replaced.
			ReviewLandingHeader = Header;
			Header = StringServices.LocalizedString("TermsAndConditions");

			// The tokens are kept in Subscriptions, and the handlers below fill ReviewItems as the
			// entry screens publish their values.
			Subscriptions = new List<MvxSubscriptionToken>
			{
				Messenger.Subscribe<DepositAmountMessage>(AmountReceived),
				Messenger.Subscribe<ToDepositAccountMessage>(ToAccountReceived),
				Messenger.Subscribe<DepositFrontImageMessage>(ReceiveFrontImage),
				Messenger.Subscribe<DepositBackImageMessage>(ReceiveBackImage)
			};
		}
		#endregion

		/// <summary>
		/// Each message class only wraps its payload, exposing MessageObject under a descriptive
		/// name.
		/// </summary>
		public class DepositAmountMessage : AldevoMessage<decimal>
		{
			public decimal Amount => MessageObject;

			public DepositAmountMessage(object sender, decimal amount) : base(sender, amount)
			{
			}
		}

		public class ToDepositAccountMessage : AldevoMessage<ShareInfo>
		{
			public ShareInfo Info => MessageObject;

			public ToDepositAccountMessage(object sender, ShareInfo info) : base(sender, info)
			{
			}
		}

		public class DepositFrontImageMessage : AldevoMessage<string>
		{
			public string FrontImageData => MessageObject;

			public DepositFrontImageMessage(object sender, string frontImageData) : base(sender, frontImageData)
			{

			}
		}

		public class DepositBackImageMessage : AldevoMessage<string>
		{
			public string BackImageData => MessageObject;

			public DepositBackImageMessage(object sender, string backImageData) : base(sender, backImageData)
			{

			}
		}

		/// <summary>
		/// The getter builds a new command on each read. Only check image rows react; taps on any
		/// other row type do nothing.
		/// </summary>
		public override ICommand RowSelectedCommand => new MvxAsyncCommand<RowViewModel>(async item => {

			if (item is CheckImageRowViewModel)
			{
				ClearReview(1);

				await NavigateTo<ScanCheckViewModel>(new MvxBundle(new Dictionary<string, string> { [IsFromReviewKey] = "true" }));
			}
		});

		#region - Task CompleteReview() -
		private async Task CompleteReview()
		{
			IsLoading = true;

			// On failure IsLoading is reset before returning; the success path clears it
			// only after accounts are refreshed.
			var result = await Load.Post(depositRequest).Call<StringResponse>(_depositService.Submit);
			if (!result.IsSuccess)
			{
				IsLoading = false;
				return;
			}

			// Analytics run only after the post succeeds.
			_analyticsService.SendEvent("Mobile Deposit", "Deposit Submitted", null, null);
			_analyticsService.SendScreenName("Mobile Deposit - Success", "Deposit");

			// Because of ConfigureAwait(false), the rest of this method may continue without the
			// captured context.
			await _accountsRepo.UpdateAccounts().ConfigureAwait(false);

			IsLoading = false;

			// Uses the first Information message whose code matches. If there is none, for example
			// an empty Messages list, the localized default text is shown.
			var message = result.Value.Messages
				.Where(m => m.Type == MessageType.Information && m.MessageCode == depositDispositionMessage)
				.Select(m => m.Message)
				.FirstOrDefault() ?? StringServices.LocalizedString("DepositSubmittedLabel");

			await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(new SuccessParameters(message, 1)).ConfigureAwait(false);
			await _navigationService.Close(this).ConfigureAwait(false);
		}
		#endregion

		#region - void AmountReceived() -
		/// <summary>
		/// The amount and account handlers share one row. Whichever message arrives first creates
		/// it and inserts it at index 0, so later calls can read index 0 directly once a row of
		/// this exact type exists.
		/// </summary>
		private void AmountReceived(DepositAmountMessage amount)
		{
			DepositAmountToRowViewModel amountRow = null;
			if (ReviewItems.Contains(r => r.GetType() == typeof(DepositAmountToRowViewModel)))
			{
				amountRow = ReviewItems[0] as DepositAmountToRowViewModel;
			}
			else
			{
				// The amount action also empties ToAccount before reopening the amount screen, so
				// the account must be picked again.
				amountRow = new DepositAmountToRowViewModel(async () =>
				{
					ClearReview(1);
					(ReviewItems[0] as DepositAmountToRowViewModel).ToAccount = null;
					await NavigateTo<DepositAmountViewModel>();

				}, async () =>
				{
					ClearReview(1);
					await NavigateTo<DepositToViewModel>();

				});

				ReviewItems.Insert(0, amountRow);
			}

			// Setting Amount also raises a change for FromAccountDescription.
			amountRow.Amount = amount.Amount;
		}
		#endregion

		#region - void ToAccountReceived() -
		private void ToAccountReceived(ToDepositAccountMessage acct)
		{
			DepositAmountToRowViewModel amountRow = null;
			if (ReviewItems.Contains(r => r.GetType() == typeof(DepositAmountToRowViewModel)))
			{
				amountRow = ReviewItems[0] as DepositAmountToRowViewModel;
			}
			else
			{
				amountRow = new DepositAmountToRowViewModel(async () =>
					{
						ClearReview(1);
						(ReviewItems[0] as DepositAmountToRowViewModel).ToAccount = null;
						await NavigateTo<DepositAmountViewModel>();

					}, async () =>
					{
						ClearReview(1);
						await NavigateTo<DepositToViewModel>();
					});
				
				ReviewItems.Insert(0, amountRow);
			}

			// Only the account's Description is shown; the ShareInfo itself is not stored in the
			// row.
			amountRow.ToAccount = acct.Info.Description;
		}
		#endregion

		#region - void Review Check Image -
		void ReceiveFrontImage(DepositFrontImageMessage imageMessage)
		{
			CheckImageRowViewModel img = null;

			// The condition is true exactly when ReviewItems has at least two items. For example,
			// with only the amount row (count 1), a new front row is inserted at index 1.
			if (ReviewItems.Contains(i => ReviewItems.IndexOf(i) == 1))
			{
				img = ReviewItems[1] as CheckImageRowViewModel;
			}
			else
			{
				img = new CheckImageRowViewModel(StringServices.LocalizedString("FrontImageLabel"));
				// Only the front row receives warnings from the container.
				img.Warnings = DepositContainer.Current.FrontWarnings;
				ReviewItems.Insert(1, img);
			}

			img.ImageData = imageMessage.FrontImageData;
		}

		void ReceiveBackImage(DepositBackImageMessage imageMessage)
		{
			CheckImageRowViewModel img = null;

			// True only when there are at least three items, so the back row lands at index 2
			// after the amount and front rows.
			if (ReviewItems.Contains(i => ReviewItems.IndexOf(i) == 2))
			{
				img = ReviewItems[2] as CheckImageRowViewModel;
			}
			else
			{
				img = new CheckImageRowViewModel(StringServices.LocalizedString("BackImageLabel"));
				ReviewItems.Insert(2, img);
			}

			img.ImageData = imageMessage.BackImageData;
		}
		#endregion


		#region - Submit Check APi Request -

		/// <summary>
		/// A new request is built from the shared container on each read. ToAccount must be set by
		/// then, because its PrefixedAccountID is read directly.
		/// </summary>
		Models.API.Deposit.Submit.Request depositRequest => new Models.API.Deposit.Submit.Request
		{
			BlackAndWhiteImage = DepositContainer.Current.BackImage,
			AccountId = DepositContainer.Current.ToAccount.PrefixedAccountID,
			Amount = DepositContainer.Current.DepositAmount,
			SSOKey = DepositContainer.Current.SSOKey
		};

		#endregion

		/// <summary>
		/// Shows the amount on the "from" side and the destination account on the "to" side. The
		/// two actions run when the matching side is tapped.
		/// </summary>
		public class DepositAmountToRowViewModel : RowViewModel, IFromToRowViewModel
		{
			Action _amountSelected, _toAccountSelected;

			public DepositAmountToRowViewModel(Action amountSelected, Action toAccountSelected) : base(true, false)
			{
				_amountSelected = amountSelected;
				_toAccountSelected = toAccountSelected;
			}

			/// <summary>
			/// Shows an existing deposit's account and amount; tapping either part does nothing.
			/// </summary>
			public DepositAmountToRowViewModel(string toAccount, decimal amount) : this(() => { }, () => { })
			{
				ToAccount = toAccount;
				Amount = amount;
			}

			public string EditLabelText { get; set; }
			public string EditLabelTextColor { get; set; }
			public Image EditLabelIcon { get; set; }

			/// <summary>
			/// Nullable so the row can exist before an amount has been received;
			/// FromAccountDescription then returns an empty string.
			/// </summary>
			private decimal? _Amount;
			public decimal? Amount
			{
				get => _Amount;
				set
				{
					SetProperty(ref _Amount, value);
					RaisePropertyChanged(() => FromAccountDescription);
				}
			}

			string _ToAccount;
			public string ToAccount
			{
				get => _ToAccount;
				// The internal setter lets the review screen clear the account, while it stays
				// read-only outside the assembly.
				internal set
				{
					SetProperty(ref _ToAccount, value);
					RaisePropertyChanged(() => ToAccountDescription);
				}
			}

			/// <summary>
			/// Fixed two decimals with US English separators and no grouping, so 1234.5 becomes
			/// "1234.50" and null becomes "".
			/// </summary>
			public string FromAccountDescription => Amount?.ToString("0.00", Constants.Culture.USEnglish) ?? "";
			public string ToAccountDescription => ToAccount ?? "";

			public bool FromAccountEnabled => true;
			public bool ToAccountEnabled => true;

			/// <summary>
			/// Each read wraps the stored action in a new command.
			/// </summary>
			public ICommand FromAccountSelected => new MvxCommand(_amountSelected);
			public ICommand ToAccountSelected => new MvxCommand(_toAccountSelected);
		}

		/// <summary>
		/// Row for one side of the check: a title, the image data as a string, and optional warning
		/// text. The selection action defaults to null.
		/// </summary>
		public class CheckImageRowViewModel : RowViewModel
		{
			private string _ImageData;

			public CheckImageRowViewModel(string title, Action onSelected = null) : base(true, false)
			{
				Title = title;
				OnSelected = onSelected;
			}

			private string _Title;

			public string Title
			{
				get => _Title;
				set => SetProperty(ref _Title, value);
			}

			public string ImageData
			{
				get => _ImageData;
				set => SetProperty(ref _ImageData, value);
			}

			private string _Warnings;

			public string Warnings
			{
				get => _Warnings;
				set => SetProperty(ref _Warnings, value);
			}
		}
	}
}
