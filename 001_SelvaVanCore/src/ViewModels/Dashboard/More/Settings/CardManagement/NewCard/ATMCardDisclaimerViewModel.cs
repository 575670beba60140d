/*
 * Runs the ATM card disclaimer step of the new-card workflow. Initialize fetches the disclaimers
 * and the configured links at the same time. A successful disclaimer result adds one alert command
 * to UserCommands, and a successful links result stores two links and builds the fee-schedule and
 * account-agreement commands that open them in a web view. Next finalizes the workflow, while
 * Previous jumps back to a step chosen from the shipping type and transfer flag held in
 * NewCardContainer.Current. Until Initialize has finished, FeeScheduleCommand and
 * AccountAgreementCommand are null.
 */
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
        /// <summary>
        /// Set only by Initialize when the links fetch succeeds; the two click handlers read these
        /// when they build their web view parameters.
        /// </summary>
        string feeScheduleLink;
        string accountAgreementLink;

        /// <summary>
        /// Backs the ILoadableViewModel member; only the disclaimers load passes this view model to
        /// the loader options, and the links load does not.
        /// </summary>
        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Initialize appends to this collection without clearing it, so each successful run adds
        /// another disclaimer command.
        /// </summary>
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
            // Enabled from construction, so the Next action does not wait for either fetch or for
            // the disclaimer to be viewed.
            CompleteUserCommand.Enabled = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            var disclaimers = Utilities.Load.Get().WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_configurationService.GetDisclaimers);
            var links = Utilities.Load.Get().Call(_repository.FetchLinks, false);
            // Both fetches run at once; awaiting them together means both have finished before
            // either result is read, so reading Result below never blocks.
            await Task.WhenAll(disclaimers, links);
            var disclaimersResult = disclaimers.Result;
            var linksResult = links.Result;
            if (disclaimersResult.IsSuccess && !string.IsNullOrEmpty(disclaimersResult.Value.Info?.ATMCARDDISCLAIMER)) {
                // The disclaimer text is captured by its own lambda, so the command shows that
                // text when tapped.
                var dc = disclaimersResult.Value.ATMCardDisclaimer;
                var title = StringServices.LocalizedString("ATM_Card_Disclaimer");
                UserCommands.Add(new UserCommand(() => Alert(title, dc), title));
            }
            // If the links fetch fails or returns no Info, both link commands stay null and both
            // link fields keep their previous values.
            if (linksResult.IsSuccess && linksResult.Value.Info != null) {
                // A link the server does not send stays null, and the web view is still opened
                // with that null address.
                feeScheduleLink = linksResult.Value.ATMFeeSchedule;
                accountAgreementLink = linksResult.Value.ATMAccountAgreement;
                FeeScheduleCommand = new UserCommand(FeeScheduleClicked, StringServices.LocalizedString("Fee_Schedule"));
                AccountAgreementCommand = new UserCommand(AccountAgreementClicked, StringServices.LocalizedString("Account_Agreement"));
            }
        }

        /// <summary>
        /// Declared async void so it fits the parameterless command action; whoever invokes it
        /// cannot await the navigation.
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

        /// <summary>
        /// Finishes the workflow by handing the presenter a localized button label together with
        /// this step's type.
        /// </summary>
        protected override Task DoNext()
        {
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("Lets_Do_This"), GetType()));
            return Task.CompletedTask;
        }

        protected override Task DoPreviousAsync()
        {
            // Express shipping is the only shipping type that can route back to add funds, and only
            // when a transfer was started; every other case returns to the delivery choice.
            switch (NewCardContainer.Current.DeliveryInfo.ShippingInfo.ShippingType)
            {
                case DeliveryOptsShippingType.EXPRESS:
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
            // The jump is requested through ChangePresentation without awaiting anything, so an
            // already completed task is returned.
            return Task.CompletedTask;
        }
    }
}
