namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using MvvmCross.Core.ViewModels;
    using System.Collections.ObjectModel;
    using SelvaVan.Core.Services.API.Configuration;
    using SelvaVan.Core.Services;
    using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;

    [Analytics("New Card - ATM Disclaimer", "New Card")]
    public class ATMCardDisclaimerViewModel : NewCardWorkflowViewModel, ILoadableViewModel
    {
        protected readonly IConfigurationService _configurationService;
        protected readonly IConfigurationRepository _repository;
        public override string HelpKey => "New_Card_-_ATM_Disclaimer_Help";
        string feeScheduleLink;
        string accountAgreementLink;

        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        ObservableCollection<UserCommand> _userCommands = new ObservableCollection<UserCommand>();
        public ObservableCollection<UserCommand> UserCommands
        {
            get => _userCommands;
            set => SetProperty(ref _userCommands, value);
        }

        UserCommand _feeScheduleCommand;
        public UserCommand FeeScheduleCommand
        {
            get => _feeScheduleCommand;
            private set => SetProperty(ref _feeScheduleCommand, value);
        }

        UserCommand _accountAgreementCommand;
        public UserCommand AccountAgreementCommand
        {
            get => _accountAgreementCommand;
            private set => SetProperty(ref _accountAgreementCommand, value);
        }

        public ATMCardDisclaimerViewModel(IConfigurationRepository repository, IConfigurationService configurationService)
        {
            _repository = repository;
            _configurationService = configurationService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            var disclaimers = _repository.GetDisclaimers(forceRefresh: IsForcedLoad);
            var links = _repository.GetLinks(forceRefresh: IsForcedLoad);
            // Both fetches run at once; awaiting them together means a fault in either one
            // surfaces here, after both have finished, so reading Result below never blocks.
            await Task.WhenAll(disclaimers, links);
            var disclaimersResult = disclaimers.Result;
            var linksResult = links.Result;
            if (disclaimersResult.Content != null) {
                foreach (var dc in disclaimersResult.Content.Disclaimers) {
                    // A fresh service per disclaimer is captured by its own lambda, so each
                    // command shows its own disclaimer rather than the last one in the loop.
                    var dcs = new DisclaimersService(dc);
                    UserCommands.Add(new UserCommand(dcs.DisclmrShortDesc, () => dcs.ShowDisclaimer()));
                }
            }
            // Without link content both commands stay null, so the fee schedule and account
            // agreement entries have no command to bind to.
            if (linksResult.Content != null) {
                // Matching is exact and case-sensitive; a missing name leaves the link null, and
                // the web view is still opened with that null address.
                feeScheduleLink = linksResult.Content.Links.FirstOrDefault(l => l.Name.Equals(Constants.Server.Links.FeeScheduleLink))?.Link;
                accountAgreementLink = linksResult.Content.Links.FirstOrDefault(l => l.Name.Equals(Constants.Server.Links.AccountAgreementLink))?.Link;
                FeeScheduleCommand = new UserCommand(StringServices.LocalizedString("Fee_Schedule"), FeeScheduleClicked);
                AccountAgreementCommand = new UserCommand(StringServices.LocalizedString("Account_Agreement"), AccountAgreementClicked);
            }
        }

        /// <summary>
        /// Async void because it is a command callback; an exception thrown by navigation cannot be
        /// awaited by the caller.
        /// </summary>
        async void FeeScheduleClicked()
        {
            var navParam = new WebViewParameters(feeScheduleLink, StringServices.LocalizedString("Fee_Schedule"));
            await _navigationService.Navigate<WebViewModel, WebViewParameters>(navParam);
        }

        async void AccountAgreementClicked()
        {
            var navParam = new WebViewParameters(accountAgreementLink, StringServices.LocalizedString("Account_Agreement"));
            await _navigationService.Navigate<WebViewModel, WebViewParameters>(navParam);
        }

        protected override Task DoNext()
        {
            // Finishing hands control to the workflow host with this type as the source step
            // instead of pushing a next screen.
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("Lets_Do_This"), GetType()));
            return Task.CompletedTask;
        }

        protected override Task DoPreviousAsync()
        {
            // Priority mail is the only shipping type that can route back to add funds, and only
            // when a transfer was started; every other case returns to the delivery choice.
            switch (NewCardContainer.Current.DeliveryInfo.ShippingInfo.ShippingType)
            {
                case DeliveryOptsShippingType.USPSPriorItyMail:
                    if (NewCardContainer.Current.InitTransferFlow) {
                        ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(AddFundsNewCardViewModel)));
                    }
                    else {
                        ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseDeliveryNewCardViewModel)));
                    }
                    break;
                default:
                    ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseDeliveryNewCardViewModel)));
                    break;
            }
            return Task.CompletedTask;
        }
    }
}
