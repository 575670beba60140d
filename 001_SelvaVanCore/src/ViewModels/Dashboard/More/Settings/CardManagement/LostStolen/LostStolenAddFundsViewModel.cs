/*
 * Runs one step of the lost or stolen card workflow. It loads the accounts from the card
 * management service as selectable rows and tracks the row the user taps. On Next it writes that
 * choice into the shared LostStolenContainer.Current, then hands off to the review page.
 * Initialize fills Options, CellSelectedCommand sets _selection, the Next button's state and
 * progress, and DoNext reads _selection, so a row must be tapped before Next carries a choice.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Services;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    [Analytics("Lost Stolen Transfer Funds", "Report Lost or Stolen")]
    public class LostStolenAddFundsViewModel : LostStolenWorkflowViewModel, ILoadableViewModel, IMultipleChoiceSectionViewModel<NameValueRowViewModel>
    {
        readonly ICardManagementService _cardManagementService;
        readonly IAlertService _alertService;
        NameValueRowViewModel _selection;
        /// <summary>
        /// This step's position in the workflow. Progress is Step / TotalSteps, and a valid
        /// selection moves it up by one, for example 21 to 22 over the same total.
        /// </summary>
        public int Step = 21;

        public LostStolenAddFundsViewModel(
            ICardManagementService cardManagementService,
            IAlertService alertService)
        {
            _cardManagementService = cardManagementService;
            // The Double casts avoid integer division, which would give 0 whenever TotalSteps is
            // larger than Step.
            InitialProgress = (Double)Step / (Double)ReviewLostStolenCardViewModel.TotalSteps;
            _alertService = alertService;
            Title = StringServices.LocalizedString("myCard_transferFunds_title");
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            this.IsLoading = true;
            // The member's own accounts that can pay the delivery fee; a failed call leaves the
            // list empty.
            var result = await Load.Get().Call(_cardManagementService.GetTransferAccounts);
            if (result.IsSuccess)
            {
                // Each row shows the description and account id joined by a space, and the balance
                // as US currency, so 1234.5 becomes "$1,234.50". Rows are cast to the base row
                // type to fit the generic section.
                var items = result.Value.Accounts.Select(account => (NameValueRowViewModel)new TransferAccountInfoViewModel(account, account.Description + " " + account.AccountId, account.Balance.ToString("C", Constants.Culture.USEnglish))).ToList();
                // Uses one untitled section owned by this view model. Assigning Options goes
                // through SetProperty, so the view is told the list changed.
                Options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>> { new SectionViewModel<NameValueRowViewModel>(items, string.Empty, this) };
            }
            this.IsLoading = false;
        }

        Boolean _isLoading;
        ObservableCollection<SectionViewModel<NameValueRowViewModel>> _options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>>();

        public ObservableCollection<SectionViewModel<NameValueRowViewModel>> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value, nameof(Options)); }
        }

        public Boolean IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value, nameof(IsLoading)); }
        }

        /// <summary>
        /// Being expression-bodied, this builds a new command on every read.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxCommand<NameValueRowViewModel>(
            (obj) =>
            {
                // Tapping a disabled row undoes any earlier choice: Next is disabled, nothing
                // stays selected and progress drops back to Step.
                if (obj.Enabled)
                {
                    CompleteUserCommand.Enabled = true;
                    Progress = (Double)(Step + 1) / (Double)ReviewLostStolenCardViewModel.TotalSteps;
                    _selection = obj;
                    Options.SelectItem(obj);
                }
                else
                {
                    CompleteUserCommand.Enabled = false;
                    Options.DeselectAll();
                    Progress = (Double)Step / (Double)ReviewLostStolenCardViewModel.TotalSteps;
                    _selection = null;
                }
            }
        );

        protected override Task DoNext()
        {
            // _selection is null when nothing was picked. In that case only TransferAccount is
            // cleared below.
            var transferAccount = _selection as TransferAccountInfoViewModel;
            if (transferAccount != null)
            {
                LostStolenContainer.Current.TransferAccount = transferAccount;
                // Choosing an account also commits the temporary delivery address.
                LostStolenContainer.Current.DeliveryAddress = LostStolenContainer.Current.TempDeliveryAddress;
            }
            else
            {
                LostStolenContainer.Current.TransferAccount = null;
                // For a delivery option, the option is stored. Its temporary address is committed
                // unless the selection is also a NoCardViewModel.
                if ((_selection as DeliveryOptionViewModel) != null)
                {
                    LostStolenContainer.Current.DeliveryInfo = _selection as DeliveryOptionViewModel;
                    if ((_selection as NoCardViewModel) == null)
                        LostStolenContainer.Current.DeliveryAddress = LostStolenContainer.Current.TempDeliveryAddress;
                }
            }
            // Finishes the workflow by presenting the review page, titled from the localized
            // string, tagged with this view model's type.
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("lostCard_reviewPage_title"), GetType()));
            return Task.CompletedTask;
        }

        protected async override Task DoPreviousAsync()
        {
            // Going back returns to the delivery step, using the workflow's previous-navigation
            // hint.
            await NavigateTo<LostStolenDeliveryViewModel>(WorkflowViewModel.HintPrevious);
        }

    }
}
