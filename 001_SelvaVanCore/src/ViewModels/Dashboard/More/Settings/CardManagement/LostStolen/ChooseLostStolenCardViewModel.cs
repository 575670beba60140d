/*
 * Runs one step of the lost or stolen card workflow, in which the member picks the card to report.
 * Prepare stores a card number. Initialize then loads the reportable cards into Options and
 * selects the matching card, so Prepare must run first for that preselection to happen. Picking an
 * available card enables the Complete command, advances the progress bar and stores the card in
 * the shared LostStolenContainer for later steps. Picking an unavailable card opens a dialog
 * instead, and DoNext moves on to the warning screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    [Analytics("Lost Stolen Choose Card", "Report Lost or Stolen")]
    public partial class ChooseLostStolenCardViewModel : LostStolenWorkflowViewModel, ILoadable, IMultipleChoiceViewModel<CardInfoViewModel>, IMvxViewModel<ChooseLostStolenCardParameters>
    {
        /// <summary>
        /// Position of this screen in the workflow. It is the numerator for both progress values.
        /// </summary>
        public int Step;

        private string cardId;

        private readonly ICardManagementService cardManagementService;

        private readonly IAlertService alertService;

        private ObservableCollection<CardInfoViewModel> options;

        private bool isLoading;

        public ObservableCollection<CardInfoViewModel> Options
        {
            get
            {
                return options;
            }
            set
            {
                SetProperty(ref options, value);
            }
        }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                SetProperty(ref isLoading, value);
            }
        }

        /// <summary>
        /// A new command object is built each time this property is read. Every instance runs
        /// OnCellSelected.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxAsyncCommand<CardInfoViewModel>((Func<CardInfoViewModel, Task>)OnCellSelected, null, false);

        /// <summary>
        /// Initializes a new instance of the <see cref="ChooseLostStolenCardViewModel"/> class.
        /// </summary>
        public ChooseLostStolenCardViewModel(ICardManagementService cardManagementService, IAlertService alertService)
        {
            Step = 4;
            Title = StringServices.LocalizedString("WorkflowStepLostStolen");
            this.cardManagementService = cardManagementService;
            this.alertService = alertService;
            // Progress shown before a choice is made, equal to Step / TotalSteps. For example,
            // with 4 of 8 steps it is 0.5.
            InitialProgress = Step / (double)ReviewLostStolenCardViewModel.TotalSteps;
            Options = new ObservableCollection<CardInfoViewModel>();
            Subheader = StringServices.LocalizedString("WhichCardReplace");
            Header = StringServices.LocalizedString("CardSelectionHeader");
            // The cancel action is hidden on this step, although its title is still set.
            CancelUserCommand.Hidden = true;
            CancelUserCommand.Title = StringServices.LocalizedString("Cancel");
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ReloadViewModel();
        }

        public void Prepare(ChooseLostStolenCardParameters parameter)
        {
            // A null CardId leaves no card to preselect when ReloadViewModel runs.
            cardId = parameter.CardId;
        }

        /// <summary>
        /// Lists the member's cards that can be reported; the card named in Prepare is chosen at
        /// once.
        /// </summary>
        public async Task ReloadViewModel()
        {
            // The load goes through the Load helper, with options bound to this view model. If the
            // call fails, the method returns and the current Options stay as they are.
            var result = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(cardManagementService.GetLostStolenCards);
            if (!result.IsSuccess)
            {
                return;
            }

            // The list is cleared only after a successful load, so a reload replaces the entries
            // instead of appending duplicates.
            Options.Clear();
            foreach (var card in result.Value.ReplaceCardList)
            {
                var option = new CardInfoViewModel(card);
                Options.Add(option);
                // If several cards match, each one is selected in turn. Because OnCellSelected
                // deselects the others, the last match ends up selected.
                if (cardId != null && card.CardNumber == cardId)
                {
                    await OnCellSelected(option);
                }
            }
        }

        private async Task OnCellSelected(CardInfoViewModel selectedCard)
        {
            var cardInfo = selectedCard.CardInfo as ReplaceCardInfo;
            if (cardInfo.IsAvailable)
            {
                CompleteUserCommand.Enabled = true;
                // A choice moves progress one step past InitialProgress, to (Step + 1) /
                // TotalSteps.
                Progress = (double)(Step + 1) / ReviewReplaceCardViewModel.TotalSteps;
                // Clearing the other entries first keeps at most one card selected.
                Options.DeselectAll();
                selectedCard.Selected = true;
                LostStolenContainer.Current.LostStolenCard = selectedCard.CardInfo as ReplaceCardInfo;
                return;
            }

            // The dialog gets a null message when the card carries none.
            var message = cardInfo.Message.HasValue ? cardInfo.Message.Value.Message : null;
            var parameters = new FeatureNotAvailableDialogParameters(null, message);
            await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(parameters);
        }

        protected override async Task DoNext()
        {
            await _navigationService.Navigate<WarningViewModel>(WorkflowViewModel.HintNext);
        }
    }
}
