/*
 * Shows the first step of the replace-card workflow, listing the cards the card management service
 * returns as replaceable. Prepare stores a card number before Initialize runs, and the reload then
 * preselects the matching card. Choosing an available card records it in the shared
 * ReplaceCardContainer.Current, enables the next command and advances progress; DoNext then moves
 * to LostOrStolenViewModel. Choosing an unavailable card opens a dialog explaining why, and
 * nothing is recorded.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    #region Using Statements

    using MvvmCross.Core.ViewModels;
    using Services;
    using Services.API.CardManagement;
    using Constants;
    using System.Collections.ObjectModel;
    using Models.API.CardManagement.CardsToReplace;
    using Models.API.CardManagement.MemberNames;
    using Extensions;
    using System.Threading.Tasks;
    using ViewModels.Dialogs;
    using System.Windows.Input;
    using Services.Analytics;

    #endregion

    [Analytics("Replace - Choose Card", "Replace Card")]
    public class ChooseCardToReplaceViewModel : ReplaceCardWorkflowViewModel, ILoadableViewModel, IReloadableViewModel, IMultipleChoiceViewModel<CardInfoViewModel>, IMvxViewModel<ChooseCardToReplaceParameters>
    {
        /// <summary>
        /// Card number taken from the navigation parameters; the reload compares each card's
        /// CardNumber against it to decide the initial selection.
        /// </summary>
        private string _cardId;
        #region Fields
        private readonly ICardManagementService _cardManagementService;
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Starts as an empty collection, so the first reload can call Clear before anything has
        /// been assigned.
        /// </summary>
        private ObservableCollection<CardInfoViewModel> _options = new ObservableCollection<CardInfoViewModel>();
        private bool _isLoading;
        #endregion

        public override string HelpKey => StringResources.Help_CardManagement_ReplaceCard_ChooseOne;

        public ChooseCardToReplaceViewModel(ICardManagementService cardManagementService, ISettingsRepository settings)
        {
            _cardManagementService = cardManagementService;
            _settingsRepository = settings;
            Header = StringResources.CardManagement_ChooseFirstCardToReplace_Header.LocalizedString();
            // Step one of TotalSteps; for example, with four steps this gives 0.25.
            InitialProgress = 1.0 / ReviewReplaceCardViewModel.TotalSteps;
            Subheader = StringResources.CardManagement_ChooseFirstCardToReplace_Title.LocalizedString();
            // Keeps the cancel command hidden but still gives it the localized Back title.
            CancelUserCommand.Hidden = true;
            CancelUserCommand.Title = StringResources.Back.LocalizedString();
            Title = StringResources.CardManagement_ChooseCardReplace.LocalizedString();
        }

        public void Prepare(ChooseCardToReplaceParameters parameter)
        {
            // Must run before Initialize, because the reload reads this value when it builds the
            // options.
            _cardId = parameter.CardId;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Loads the card list straight after the base initialization, so the options are
            // filled once the screen starts.
            await ReloadViewModel();
        }

        #region Properties
        public ObservableCollection<CardInfoViewModel> Options
        {
            get { return _options; }
            set { this.SetProperty(ref _options, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.SetProperty(ref _isLoading, value); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The property body builds a new command object each time it is read.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxAsyncCommand<CardInfoViewModel>(async x =>
        {
            var card = x.CardInfo as ReplaceCardInfo;
            if (card.IsAvailable)
            {

                ReplaceCardContainer.Current.CardToReplace = card;

                // For credit cards, this replaces any earlier member in the container with a
                // holder built from the card's printed name and an empty person id.
                if (x.CardInfo.CardType == Models.API.CardManagement.CardInfoType.Credit)
                {
                    ReplaceCardContainer.Current.Member = new CardHolderNameInfo
                    {
                        Name = ReplaceCardContainer.Current.CardToReplace.NameOnCard,
                        PersonId = string.Empty
                    };
                }

                // Clearing every selection first leaves exactly one card selected, even if an
                // earlier card or the preselected one was marked.
                Options.DeselectAll();
                x.Selected = true;

                CompleteUserCommand.Enabled = true;

                // Moves to step two; with four steps, progress goes from 0.25 to 0.5.
                Progress = 2.0 / ReviewReplaceCardViewModel.TotalSteps;
            }
            else
            {
                // Generic fallback message, used unless the card carries a message with this
                // specific code and non-null text.
                var error = string.Format(StringResources.SomethingWentWrongTryAgain.LocalizedString());
                // Message is a nullable value, so it is checked for null before its Value is read.
                if (card.Message != null)
                {
                    if (card.Message.Value.MessageCode == "EKWL-0001")
                    {
                        if (card.Message.Value.Message != null)
                        {
                            error = card.Message.Value.Message;
                        }
                    }
                }

                var parameter = new FeatureNotAvailableDialogParameters(null,
                    error);

                // The user stays on this step after the dialog; no card is stored and the next
                // command is not enabled.
                await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(parameter);
            }
           

        });
        #endregion


        protected override async Task DoNext()
        {
            // Follows on from the card stored in the container by the selection command.
            await NavigateTo<LostOrStolenViewModel>(HintNext);
        }

        #region Methods
        /// <summary>
        /// Rebuilds the card list from scratch: clears it, then fetches the replaceable cards.
        /// Nothing is added when the fetch fails, and progress is reset only when it succeeds.
        /// </summary>
        public async Task ReloadViewModel()
        {
            Options.Clear();

            var cardsToReplaceOperation = await Utilities.Load.Get().WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_cardManagementService.GetCardsToReplace);

            // Cleared whether or not the call succeeded.
            IsLoading = false;
            if (cardsToReplaceOperation.IsSuccess)
            {
                foreach (var card in cardsToReplaceOperation.Value.ReplaceCardList)
                {
                    Options.Add(new CardInfoViewModel(card)
                    {
                        Selected = card.CardNumber == _cardId
                    });
                }

                Progress = 1.0 / ReviewReplaceCardViewModel.TotalSteps;
            }
        }
        #endregion
    }
}
