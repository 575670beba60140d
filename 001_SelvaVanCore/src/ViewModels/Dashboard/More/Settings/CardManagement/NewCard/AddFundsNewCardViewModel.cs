/*
 * Lets the user pick one of their transfer accounts to fund a new card, as one step of the
 * new-card workflow. Initialize reads the delivery option stored on the shared
 * NewCardContainer.Current, shows its cost in the subheader, then calls ReloadViewModel to fill
 * one section of account rows. Selecting a row writes the chosen account and delivery info back to
 * that shared container for later steps. Next leads to a disclaimer or finishes the workflow,
 * while Previous clears the review row and jumps back to the delivery step.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    using MvvmCross.Core.ViewModels;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using SelvaVan.Core.Extensions;
    using SelvaVan.Core.Models;
    using SelvaVan.Core.Services;
    using SelvaVan.Core.Services.API.CardManagement;
    using SelvaVan.Core.Utilities;
    using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
    using SelvaVan.Core.ViewModels.Table;
    using Dashboard;
    using ReplaceCard;

    [Analytics("New Card - Transfer Funds", "New Card")]
    public class AddFundsNewCardViewModel : NewCardWorkflowViewModel, ILoadableViewModel, IReloadableViewModel, IMultipleChoiceSectionViewModel<NameValueRowViewModel>
    {
        private bool _isLoading;
        public override string HelpKey => "newcard_AddFunds";

        private readonly ICardManagementService _cardManagementService;
        private ObservableCollection<SectionViewModel<NameValueRowViewModel>> _options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>>();
        public ObservableCollection<SectionViewModel<NameValueRowViewModel>> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        private DeliveryOptionViewModel _deliveryOption;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        /// <summary>
        /// The getter builds a new command on each read. Every selection enables completion and
        /// clears earlier selections, and any row that is not a TransferAccountInfoViewModel clears
        /// TransferAccount.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxCommand<NameValueRowViewModel>(row =>
        {
            CompleteUserCommand.Enabled = true;
            Options.DeselectAll();

            if (row is TransferAccountInfoViewModel transferFromVM)
            {
                Progress = 5;
                Options.SelectItem(row);
                NewCardContainer.Current.TransferAccount = transferFromVM;
                // Sets the delivery option captured in Initialize again, so a chosen account is
                // always paired with it.
                NewCardContainer.Current.DeliveryInfo = _deliveryOption;
            }
            else
            {
                NewCardContainer.Current.TransferAccount = null;
            }
            if (row is DeliveryOptionViewModel deliveryInfoVM)
            {
                NewCardContainer.Current.DeliveryInfo = deliveryInfoVM;
            }

            // Runs for every row type, copying the temporary delivery address into the final one.
            NewCardContainer.Current.DeliveryAddress = NewCardContainer.Current.TempDeliveryAddress;
        });

        public AddFundsNewCardViewModel(ICardManagementService cardManagementService)
        {
            this._cardManagementService = cardManagementService;

            Title = StringServices.LocalizedString("NewCard_Title");
            InitialProgress = 5;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Header = StringServices.LocalizedString("NewCard_SelectAccountInstructions");
            // An earlier step must have set DeliveryInfo; the next line dereferences it, so null
            // would throw.
            _deliveryOption = NewCardContainer.Current.DeliveryInfo;
            var cost = _deliveryOption.ShippingInfo.FormatCost();
            Subheader = StringServices.LocalizedString("NewCard_AddFundsSubheader", cost);
            await ReloadViewModel();
        }

        protected override async Task DoNext()
        {
            // The disclosure flag on the card's account decides whether the disclaimer step comes
            // before finishing.
            if (NewCardContainer.Current.Account.ShowDisclosure)
            {
                await NavigateTo<ATMCardDisclaimerViewModel>(HintNext);
            }
            else
            {
                ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("NewCard_Complete_Title"), GetType()));
            }
        }

        protected override Task DoPreviousAsync()
        {
            // Clears the review screen's transfer-account row before jumping back to the delivery
            // step.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewNewCardViewModel.RowType.TransferAccount, 1));
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseDeliveryNewCardViewModel), true, false));
            return Task.CompletedTask;
        }

        public async Task ReloadViewModel()
        {
            IsLoading = true;
            // On failure Options keeps its previous contents, and IsLoading is still reset below.
            var result = await Load.Get().Call(_cardManagementService.GetTransferAccounts);
            if (result.IsSuccess)
            {
                var items = result.Value.Accounts.Select(account => {
                    // The label joins description and account id with a space; the value is the
                    // balance as US currency, so 1234.5 shows as "$1,234.50".
                    return (NameValueRowViewModel)new TransferAccountInfoViewModel(account, account.Description + " " + account.AccountId, account.Balance.ToString("C", Constants.Culture.USEnglish));
                }).ToList();

                // Replaces the whole collection with one untitled section owned by this view
                // model.
                Options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>> { new SectionViewModel<NameValueRowViewModel>(items, string.Empty, this) };
            }
            IsLoading = false;
        }
    }
}
