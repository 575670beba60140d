/*
 * Loads the accounts that funds can be transferred into during card replacement and shows them as
 * one selectable list. The user's pick is written into the shared ReplaceCardContainer.Current
 * state. From there the workflow either finishes or jumps back to the delivery-option step.
 * Initialize must run before any selection, because it captures the delivery option that the
 * selection command later writes back. A small parameter class carrying a card id sits alongside.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services.API;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
	[Analytics("Replace - Transfer Funds", "Replace Card")]
    public class AddFundsToSavingsViewModel : ReplaceCardWorkflowViewModel, ILoadableViewModel, IMultipleChoiceSectionViewModel<NameValueRowViewModel>
    {
        readonly ICardManagementService _cardManagementService;
		public override string HelpKey { get { return "RCReplaceCard2"; } }

        public AddFundsToSavingsViewModel(ICardManagementService cardManagementService)
        {
            _cardManagementService = cardManagementService;
			Title = StringServices.LocalizedString("MoAddFundsToSavings");
            InitialProgress = 11 / ReviewReplaceCardViewModel.TotalSteps;
        }
        
        public override async Task Initialize()
        {
            await base.Initialize();

            // The delivery option chosen on the earlier step is kept here so it can be restored
            // when a transfer account row is picked.
            _deliveryOption = ReplaceCardContainer.Current.DeliveryInfo;

			CancelUserCommand.Title = StringServices.LocalizedString ("BtnCancelReplacement");

            this.Header = StringServices.LocalizedString("ReplaceCardTitleSelectTransferAccount");

            // The subheader text embeds the formatted shipping cost, so the container must already
            // hold delivery info with shipping details.
            var deliveryCost = _deliveryOption.ShippingInfo.FormatCost();

			Subheader = StringServices.LocalizedString("ReplaceCardMessageAddFundsToSavings", deliveryCost);

			await ReloadViewModel ();
        }

        ObservableCollection<SectionViewModel<NameValueRowViewModel>> _options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>>();
        public ObservableCollection<SectionViewModel<NameValueRowViewModel>> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        DeliveryOptionViewModel _deliveryOption;
        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

		public ICommand CellSelectedCommand
		{
			get {
				// Each read of the property builds a fresh command instance.
				return new MvxCommand<NameValueRowViewModel> (m => {
				    var wasEnabled = m.Enabled;

				    // Picking a disabled row clears every selection and disables Complete, so the
				    // workflow cannot continue without a valid choice.
				    if (!wasEnabled)
				    {
				        CompleteUserCommand.Enabled = false;
				        Options.DeselectAll();
				        return;
				    }

				    CompleteUserCommand.Enabled = true;
					
                    Options.DeselectAll();

                    Options.SelectItem(m);

                    Progress = 12 / ReviewReplaceCardViewModel.TotalSteps;

                    // An account row keeps the captured delivery option and stores the account.
                    // Any other row clears the account, and a delivery-option row replaces the
                    // delivery info.
                    if (m is TransferAccountInfoViewModel)
                    {
                        ReplaceCardContainer.Current.DeliveryInfo = _deliveryOption;

                        ReplaceCardContainer.Current.TransferAccount = m as TransferAccountInfoViewModel;
                    }
                    else
                    {
                        ReplaceCardContainer.Current.TransferAccount = null;

                        if (m is DeliveryOptionViewModel)
                            ReplaceCardContainer.Current.DeliveryInfo = m as DeliveryOptionViewModel;
                    }

                    // Every valid selection promotes the temporary delivery address to the one
                    // used for the replacement.
                    ReplaceCardContainer.Current.DeliveryAddress = ReplaceCardContainer.Current.TempDeliveryAddress;
				});
			}
		}

        protected override Task DoNext()
        {
            // Next ends the workflow with a confirmation message instead of moving to another
            // step.
            ChangePresentation (new FinalizeWorkflowPresentationHint (StringServices.LocalizedString ("MoAfterYouPressOK"), GetType ()));

            return Task.CompletedTask;
        }

        protected override Task DoPreviousAsync()
        {
            // Back jumps straight to the delivery-option step.
            _navigationService.ChangePresentation (new JumpToWorkflowStepPresentationHint (typeof(ChooseDeliveryOptionViewModel), true, false));

            return Task.CompletedTask;
        }

        public async Task ReloadViewModel()
        {
            IsLoading = true;

            // A failed call yields an empty list, so the section shows no rows rather than an
            // error. Each row label is description, a space and the account id. The balance is
            // formatted as US currency, so 1234.5 becomes "$1,234.50".
            var transferResponse = await Load.Get().Call(_cardManagementService.GetTransferAccounts);
            var transferResult = transferResponse.IsSuccess
                ? transferResponse.Value.Accounts.Select(account => new TransferAccountInfoViewModel(account, account.Description + " " + account.AccountId, account.Balance.ToString("C", Constants.Culture.USEnglish))).ToList()
                : new List<TransferAccountInfoViewModel>();

            IsLoading = false;

            // The whole collection is replaced with a single untitled section owned by this view
            // model, and SetProperty notifies bindings of the new value.
            this.Options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>>(new[]
            {
                new SectionViewModel<NameValueRowViewModel>(transferResult.Select(mg=>(NameValueRowViewModel)mg).ToList(), string.Empty, this)
            });
        }
    }

    public class ChooseCardToReplaceParameters
    {
        public string CardId;

        public ChooseCardToReplaceParameters (string cardId)
        {
            CardId = cardId;
        }
    }
}
