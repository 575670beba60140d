/*
 * Lets the user pick which card holder's card to replace, as one step of the replace-card
 * workflow. It shows the members already held in ReplaceCardContainer.Current, and it writes the
 * chosen member and delivery details back to that same shared container for later steps to read.
 * Initialize runs the base setup, relabels the cancel command, and then calls ReloadViewModel,
 * which fills Options and disables Next until a row is tapped. Tapping a row moves the progress
 * bar forward and enables Next. Next opens the delivery option step, and Back clears the member
 * line on the review screen before jumping to the lost-or-stolen step.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    [Analytics("Replace - Choose Member", "Replace Card")]
    public class ChooseMemberViewModel : ReplaceCardWorkflowViewModel, ILoadableViewModel
    {
        readonly ICardManagementService _cardManagementService;

		public override string HelpKey => "Settings.Replace.ChooseMember";

        public ChooseMemberViewModel(ICardManagementService cardManagementService)
        {
            _cardManagementService = cardManagementService;

            Title = StringServices.LocalizedString("CardManagement.Replace.Heading");
            Header = StringServices.LocalizedString("CardManagement.Replace.ChooseMember.Header");
            Subheader = StringServices.LocalizedString("CardManagement.Replace.ChooseMember.Subheader");
            // Progress is counted in whole steps out of the workflow total, so this step starts at
            // 1/TotalSteps and a selection raises it to 2/TotalSteps; with four steps that would
            // be 0.25, then 0.5.
            InitialProgress = 1f / ReviewReplaceCardViewModel.TotalSteps;
        }

		public override async Task Initialize()
        {
            // The base setup must finish before CancelUserCommand is retitled, and before the
            // reload disables CompleteUserCommand.
            await base.Initialize();

            CancelUserCommand.Title = StringServices.LocalizedString("CardManagement.Replace.ChooseMember.Cancel");

            await ReloadViewModel();
		}

        ObservableCollection<CardHolderRowViewModel> _options = new ObservableCollection<CardHolderRowViewModel>();

        public ObservableCollection<CardHolderRowViewModel> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        bool _isLoading;

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        public ICommand CellSelectedCommand
        {
            get
            {
                // The getter builds a new command object on every read; each one acts on the same
                // Options collection and the same shared container.
                return new MvxCommand<CardHolderRowViewModel>(mm =>
                                               {
                                                   CompleteUserCommand.Enabled = true;
                                                   // Restores pending delivery choices from the Temp
                                                   // fields, when any were saved, so a reselected
                                                   // member keeps what was entered earlier.
                                                   if (ReplaceCardContainer.Current.TempDeliveryInfo != null)
                                                       ReplaceCardContainer.Current.DeliveryInfo = ReplaceCardContainer.Current.TempDeliveryInfo;
                                                   Progress = 2f / ReviewReplaceCardViewModel.TotalSteps;
                                                   // Clearing every row before selecting the tapped one
                                                   // leaves exactly one row selected, even when the
                                                   // user changes their choice.
                                                   Options.DeselectAll();
                                                   ReplaceCardContainer.Current.Member = mm.Member;
                                                   Options.SelectItem(mm);
                                                   // Unlike DeliveryInfo above, the address is copied
                                                   // from its Temp field with no null check, so a null
                                                   // temp address also clears DeliveryAddress.
                                                   ReplaceCardContainer.Current.DeliveryAddress = ReplaceCardContainer.Current.TempDeliveryAddress;
                                               });
            }
        }

        protected override Task DoNext()
        {
            return NavigateTo<ChooseDeliveryOptionViewModel>(HintNext);
        }

        protected override Task DoPreviousAsync()
        {
            // The row index tells the review screen to drop only the member name entry, since this
            // step no longer holds a choice.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewReplaceCardViewModel.RowType.MemberName));

            // reloadData asks the earlier step to refresh when the workflow jumps back to it.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(LostOrStolenViewModel), reloadData: true));
            return Task.CompletedTask;
        }

        public Task ReloadViewModel()
        {
            // Next stays disabled until CellSelectedCommand runs, and any earlier selection is
            // cleared on the collection bound at that moment.
            CompleteUserCommand.Enabled = false;
            Options.DeselectAll();

            // When the container has no members, the current Options collection is kept; otherwise
            // Options is pointed at the container's own collection.
            if (ReplaceCardContainer.Current.Members.Count > 0)
            {
                Options = ReplaceCardContainer.Current.Members;
            }

            return Task.CompletedTask;
        }
    }
}
