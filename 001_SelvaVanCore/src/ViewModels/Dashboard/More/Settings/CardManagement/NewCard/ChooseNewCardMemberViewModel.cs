/*
 * Drives the step of the new-card workflow where the user picks which member receives the card.
 * Members come from the shared NewCardContainer.Current, which also receives the chosen member for
 * later steps. Initialize reloads the list. Selecting a row, by command or automatically when only
 * one member exists, enables the complete command and sets progress. DoNext and DoPreviousAsync
 * then move forward or back in the workflow.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using MvvmCross.Core.ViewModels;
using System.Collections.ObjectModel;
using SelvaVan.Core.Services.API.CardManagement;
using System.Linq;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
	[Analytics("New Card - Choose Member", "New Card")]
	public class ChooseNewCardMemberViewModel : NewCardWorkflowViewModel, ILoadableViewModel, IReloadableViewModel, IMultipleChoiceViewModel<CardHolderRowViewModel>
	{
		#region Constructor

		public ChooseNewCardMemberViewModel(ICardManagementService cardManagementService)
		{
			_cardManagementService = cardManagementService;

			Header = StringServices.LocalizedString(Strings.Choose_A_Cardholder);
			Title = StringServices.LocalizedString(Strings.Cardholder);
			Subheader = StringServices.LocalizedString(Strings.Choose_The_Cardholder_Who_Will_Receive_This_Card);

			InitialProgress = -1;
		}

		#endregion

		#region Initialize

		public override async Task Initialize()
		{
			await base.Initialize();

			await ReloadViewModel();
		}

		#region Reload View Model

		public Task ReloadViewModel()
		{
			// Stays disabled until a cardholder is chosen; CellSelected turns it back on,
			// including for the automatic pick below.
			CompleteUserCommand.Enabled = false;

			if (NewCardContainer.Current.Members.Count > 0)
			{
				// Options becomes the container's own Members collection, so deselecting here
				// clears selections left from an earlier visit to this step. With no members,
				// Options keeps its previous contents.
				Options = NewCardContainer.Current.Members;
				Options.DeselectAll();
			}

			// A lone cardholder is picked automatically: with one member, Options.Count is 1, so
			// CellSelected enables the command and stores that member.
			if (Options.Count == 1) CellSelected(Options.FirstOrDefault());

			return Task.CompletedTask;
		}

		#endregion

		#endregion

		public override string HelpKey
		{
			get { return Strings.Choose_A_Cardholder + Strings.For_Help_With_This_Screen; }
		}

		private ObservableCollection<CardHolderRowViewModel> _options = new ObservableCollection<CardHolderRowViewModel>();

		public ObservableCollection<CardHolderRowViewModel> Options
		{
			get { return _options; }
			set { SetProperty(ref _options, value); }
		}

		private readonly ICardManagementService _cardManagementService;

		private bool _isLoading;
		public bool IsLoading
		{
			get { return _isLoading; }
			set { SetProperty(ref _isLoading, value); }
		}

		#region CellSelectedCommand

		public ICommand CellSelectedCommand
		{
			get
			{
				return new MvxCommand<CardHolderRowViewModel>(CellSelected);
			}
		}

		void CellSelected(CardHolderRowViewModel card)
		{
			CompleteUserCommand.Enabled = true;

			// Deselecting first keeps at most one row selected.
			Options.DeselectAll();
			Options.SelectItem(card);

			NewCardContainer.Current.Member = card.Member;
			Progress = 80;
		}

		#endregion

		protected override async Task DoNext()
		{
			// Accounts offering more than one card type get an extra image step before delivery.
			if (NewCardContainer.Current.Account.HasMultipleCardType)
			{
				await _navigationService.Navigate<ChooseCardImageViewModel>(HintNext);
			}
			else
			{
				await _navigationService.Navigate<ChooseDeliveryNewCardViewModel>(HintNext);
			}
		}

		protected override Task DoPreviousAsync()
		{
			// Review data is cleared before jumping back to the account step.
			_messengerService.Publish<ClearReviewMessage>(new ClearReviewMessage(this, 0, -1));
			_navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseNewCardAccountViewModel), true, false));

			return Task.CompletedTask;
		}
	}
}
