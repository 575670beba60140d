/*
 * A step in the new-card workflow that loads the card types for the account held in
 * NewCardContainer.Current and lets the user pick one as the card image. Initialize runs the base
 * setup and then ReloadViewModel, which fetches the types through the load proxy and replaces
 * Options with one row per type. Choosing a row highlights it, raises progress, enables completion
 * and stores its card info in the shared container. Previous jumps back to the member-choice step,
 * and Next goes on to delivery.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using System.Collections.ObjectModel;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    public class ChooseCardImageViewModel : NewCardWorkflowViewModel, ILoadableViewModel
    {
        readonly ICardManagementRepository _repositoy;

        bool _isLoading;
        ObservableCollection<CardImageRowViewModel> _options = new ObservableCollection<CardImageRowViewModel>();
        public ChooseCardImageViewModel(ICardManagementRepository cardManagementRepo)
        {
            _repositoy = cardManagementRepo;
            Title = StringServices.LocalizedString("NewCardTitle");
            Header = StringServices.LocalizedString("ChooseCardImageHeader");
            // The step opens at a quarter of the progress bar, and choosing a card raises Progress
            // to half.
            InitialProgress = .25f;
            Subheader = StringServices.LocalizedString("ChooseCardImageSubheader");
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ReloadViewModel();
        }

        public ObservableCollection<CardImageRowViewModel> Options { get { return _options; } set { SetProperty(ref _options, value); } }
        public bool IsLoading { get { return _isLoading; } set { SetProperty(ref _isLoading, value); } }

        /// <summary>
        /// A new command is built on each get, and it reads Options when it runs, so it acts on the
        /// current collection even after a reload replaces it.
        /// </summary>
        public ICommand CellSelectedCommand
        {
            get
            {
                return new MvxCommand<CardImageRowViewModel>(selected =>
                {
                    // Every row is dimmed first so that only the chosen one ends up undimmed,
                    // which also clears the highlight from any earlier choice.
                    foreach (var item in Options)
                        item.IsDimmed = true;
                    selected.IsDimmed = false;
                    this.Progress = .50f;
                    Options.DeselectAll();
                    Options.SelectItem(selected);
                    this.CompleteUserCommand.Enabled = true;
                    // The choice is written to the shared container instead of being kept only on
                    // this step.
                    NewCardContainer.Current.CardInfo = selected.CardInfo;
                });
            }
        }

        protected override Task DoPreviousAsync()
        {
            _messengerService.Publish(new ClearReviewMessage(this, row: 1, step: -1));
            // This jumps straight to the member-choice step by type rather than stepping back
            // once.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseNewCardMemberViewModel), true, false));
            return Task.CompletedTask;
        }

        protected override async Task DoNext() => await NavigateTo<ChooseDeliveryNewCardViewModel>(WorkflowViewModel.HintNext);

        public async Task ReloadViewModel()
        {
            IsLoading = true;
            // The account's ShareID from the shared container decides which card types are
            // fetched, so the account must be set before this step loads.
            var response = await Utilities.Load.Get().Call(_repositoy.GetNewCardTypes, NewCardContainer.Current.Account.ShareID, false);
            // On failure the previous Options stay as they were, and the load proxy shows the
            // error.
            if (response.IsSuccess)
                Options = new ObservableCollection<CardImageRowViewModel>(response.Value.CardTypeList.Select(cardType => new CardImageRowViewModel(cardType)));
            // The flag is cleared whether the call succeeded or failed.
            IsLoading = false;
        }
    }
}
