using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Services.API.Configuration;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
    /// <summary>
    /// The credit card number view model for activating a card.
    /// </summary>
    [Analytics("Activate - Card Number", "Activate Card")]
    public class ActivateCardNumberViewModel :
        LoadableViewModel,
        IFormViewModel,
        ICharacterLimitFieldEntryViewModel<string>
    {
        private ICardManagementService _cardService;

        private readonly IConfigurationService _configService;
        private readonly IAlertService _alertService;

        private string _header;
        private string _subheader;
        private MvxAsyncCommand _cancelCommand;
        private AsyncUserCommand _completeUserCommand;
        private string _value;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cardService">The card user case.</param>
        /// <param name="configService">The configuration.</param>
        /// <param name="alertService">The alert service.</param>
        public ActivateCardNumberViewModel(
            ICardManagementService cardService,
            IConfigurationService configService,
            IAlertService alertService) : base()
        {
            //========================================================================
            // Services
            //========================================================================
            _cardService = cardService;
            _configService = configService;
            _alertService = alertService;

            //========================================================================
            // Setup the user command.
            //========================================================================
            CompleteUserCommand = new AsyncUserCommand(
                                        Submit,
                                        StringServices.LocalizedString("DialogButton_Confirm"));


            //========================================================================
            // Setup the cancel command.
            //========================================================================
            CancelCommand = new MvxAsyncCommand(CloseCommand);


            //========================================================================
            // Set the header text
            //========================================================================
            Title = Header = StringServices.LocalizedString("CardManagement_EnterCardNumberTitle");
            Subheader = StringServices.LocalizedString("CardManagement_EnterCardNumberSubheader");
        }

        #region "Properties"

        /// <summary>
        /// The placeholder hint display text.
        /// </summary>
        public string Hint => StringServices.LocalizedString("ActivateCard_RequiredFieldHint");


        /// <summary>
        /// The max number of characters allowed to be typed into
        /// the credit card number field.
        /// </summary>
        public int CharacterLimit => 0x10;


        /// <summary>
        /// The header to display at the top.
        /// </summary>
        public virtual string Header
        {
            get { return _header; }
            // This setter raises no change notification, so a value assigned after binding will
            // not reach the view.
            set { _header = value; }
        }


        /// <summary>
        /// The subheader text to display.
        /// </summary>
        public string Subheader
        {
            get { return _subheader; }
            // Like Header, this setter raises no change notification.
            set { _subheader = value;  }
        }


        /// <summary>
        /// The command that is bound to the cancel button.
        /// </summary>
        public MvxAsyncCommand CancelCommand
        {
            get { return _cancelCommand; }
            private set { _cancelCommand = value; }
        }


        /// <summary>
        /// The complete command.
        /// </summary>
        public AsyncUserCommand CompleteUserCommand
        {
            get { return _completeUserCommand; }
            // SetProperty raises a change notification, so bindings pick up the command that the
            // constructor assigns.
            private set { SetProperty(ref _completeUserCommand, value); }
        }


        /// <summary>
        /// The user's input. 
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                // Confirmation is enabled only when the input has exactly CharacterLimit (16)
                // characters and is not blank; null, empty, whitespace-only, or shorter input
                // disables it. Enabled is updated before the value is stored, so the button state
                // already matches the new value when the change is raised.
                CompleteUserCommand.Enabled = string.IsNullOrWhiteSpace(value) == false && value.Length == CharacterLimit ? true : false;
                SetProperty(ref _value, value);
            }
        }

        #endregion


        #region "Actions"

        /// <summary>
        /// The async call to register the card.
        /// </summary>
        protected async Task Submit()
        {
            // The entered value goes to the service as typed; the only check is the length rule
            // enforced through the command's enabled state.
            var result = await Utilities.Load.Post(new Models.API.CardManagement.Activate.Request { CardNumber = Value })
                .WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_cardService.ActivateCard);

            // A failed call leaves the user on this screen with no navigation; the load proxy
            // shows its message.
            if (result.IsSuccess)
            {
                // Switch to complete activation flow
                await _navigationService.Navigate(new ActivateCompleteViewModel(_configService, result.Value.Info));
            }
        }

        /// <summary>
        /// The async call to close the card activation flow.
        /// </summary>
        protected async Task CloseCommand()
        {
            // Cancel closes only this view model through the navigation service and makes no card
            // service call.
            await _navigationService.Close(this);
        }
        #endregion
    }
}
