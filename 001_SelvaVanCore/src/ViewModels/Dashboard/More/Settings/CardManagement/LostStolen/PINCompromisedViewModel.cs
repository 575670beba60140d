/*
 * View models for steps of the lost or stolen card report workflow, which share their answers
 * through LostStolenContainer.Current so that later steps can read them. PINCompromisedViewModel
 * offers a yes/no choice. Either answer records PINLost, advances progress and enables Next.
 * DoNext then either finalizes the workflow (yes) or moves on to delivery options (no).
 * NewCardUnavailableViewModel stores a free no-new-card delivery option and finalizes. Going back
 * from these steps jumps to a chosen earlier step instead of the one before it.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core;
using SelvaVan.Core.Models;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using MvvmCross.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.CardManagement;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    /// <summary>
    /// A delivery option for reports that get no replacement card. After the base constructor runs,
    /// its display name is always replaced with the localized "not now" text, so any name argument
    /// passed in is overwritten.
    /// </summary>
    public class NoCardViewModel : ReplaceCard.DeliveryOptionViewModel
    {
        public NoCardViewModel(CardDeliveryInfo shippingInfo, string name = null, string description = null, string value = null)
            : base(shippingInfo, name, description, value)
        {
            Name = StringServices.LocalizedString("CMR_NotNow");
        }
    }
    /// <summary>
    /// Gives every lost/stolen step the same help key.
    /// </summary>
    public abstract class LostStolenWorkflowViewModel : WorkflowViewModel
    {
        public override string HelpKey
        {
            get
            {
                return "Help_LostStolen";
            }
        }
    }
    [Analytics("Lost Stolen Card Unavailable", "Report Lost or Stolen")]
    public class NewCardUnavailableViewModel : LostStolenWorkflowViewModel
    {
        /// <summary>
        /// Progress here is Step / TotalSteps, cast to double so the division is not integer
        /// division. For example, with ten total steps, 8 / 10 would give 0 as integers but 0.8
        /// with the cast.
        /// </summary>
        public int Step = 8;
        public Image NewCardUnavailableImage => Image.NewCardUnavailable;

        public NewCardUnavailableViewModel()
        {
            Title = StringServices.LocalizedString("CMR_NewCard");
            Header = StringServices.LocalizedString("CMR_NotAvailable");
            Subheader = StringServices.LocalizedString("CMR_TryAgainToday");

            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps;

            CancelUserCommand.Title = StringServices.LocalizedString("Cancel");

            CompleteUserCommand.Enabled = true;
        }

        protected override async Task DoNext()
        {
            // When no replacement can be issued today, a no-cost no-new-card option named
            // "not now" is recorded so the report can still be finalized without a card.
            var normalDelivery = new NoCardViewModel(new CardDeliveryInfo
            {
                Cost = 0.00m,
                Description = StringServices.LocalizedString("CMR_NewCard"),
                ShippingType = DeliveryOptsShippingType.NONEWCARD,
                ShippingTimeFrame = "10 days"
            });

            // The finalize hint carries this step's type along with the localized title.
            ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("CMR_Finalize"), GetType()));

            // The option is published to the shared container, where later finalize steps can read
            // it.
            LostStolenContainer.Current.DeliveryInfo = normalDelivery;
            normalDelivery.Enabled = false;
            // 1.0 fills the progress bar, since this step leads straight to finalizing.
            Progress = 1.0f;

            // Only satisfies the async signature; the method runs synchronously.
            await Task.CompletedTask;
        }

        protected override async Task DoPreviousAsync()
        {
            // Back returns to ChooseReasonViewModel, not to the previous step.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseReasonViewModel), true, false));
            await Task.CompletedTask;
        }

    }
    [Analytics("Lost Stolen Pin Compromised", "Report Lost or Stolen")]
    public partial class PINCompromisedViewModel : LostStolenWorkflowViewModel, ILoadable, IReloadableViewModel, IBinaryChoiceViewModel
    {
        /// <summary>
        /// The first step, so it starts at 1 / TotalSteps and moves to 2 / TotalSteps once an
        /// answer is picked.
        /// </summary>
        public int Step = 1;
        public enum OptionType
        {
            YES,
            NO
        }
        private readonly ISettingsRepository settings;
        private readonly ICardManagementService cardManagementService;
        private readonly IAlertService _alertService;
        private UserCommand _yesUserCommand;
        private UserCommand _noUserCommand;
        private bool _isLoading;

        public PINCompromisedViewModel(ISettingsRepository settings, ICardManagementService cardManagementService, IAlertService alertService)
        {
            this.settings = settings;
            _alertService = alertService;
            this.cardManagementService = cardManagementService;

            // The Yes and No commands act as a radio pair: each selects itself and clears the
            // other. Each lambda refers to both properties, which is fine because they only run
            // when executed, after the constructor has assigned both.
            YesUserCommand = new UserCommand(() =>
            {
                YesUserCommand.Selected = true;
                NoUserCommand.Selected = false;
                LostStolenContainer.Current.PINLost = true;
                Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;
                CompleteUserCommand.Enabled = true;
            }, StringServices.LocalizedString("CMR_Yes"), true, false);
            NoUserCommand = new UserCommand(() =>
            {
                NoUserCommand.Selected = true;
                YesUserCommand.Selected = false;
                LostStolenContainer.Current.PINLost = false;
                Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;
                CompleteUserCommand.Enabled = true;
            }, StringServices.LocalizedString("CMR_No"), true, false);
            Subheader = StringServices.LocalizedString("CMR_IsPINCompromisedSubheader");

            Title = StringServices.LocalizedString("CMR_IsPINCompromisedTitle");

            CancelUserCommand.Title = StringServices.LocalizedString("CMR_Retry");
            Header = StringServices.LocalizedString("CMR_ChooseReasonHeader");

            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps;

            // Next stays disabled until one of the two answers has been chosen.
            CompleteUserCommand.Enabled = false;
        }

        public UserCommand YesUserCommand
        {
            get { return this._yesUserCommand; }
            private set { this.SetProperty(ref this._yesUserCommand, value); }
        }
        public UserCommand NoUserCommand
        {
            get { return this._noUserCommand; }
            private set { this.SetProperty(ref this._noUserCommand, value); }
        }
        public bool IsLoading
        {
            get { return this._isLoading; }
            set { this.SetProperty(ref this._isLoading, value); }
        }

        protected override async Task DoNext()
        {
            // Yes is checked first. If neither answer is selected, DoNext does nothing.
            if (YesUserCommand.Selected)
            {
                ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("%ReportLoststolen_ReviewSteps"), GetType()));
            }
            else if (NoUserCommand.Selected)
            {
                await NavigateTo<LostStolenDeliveryViewModel>(HintNext);
            }
        }

        protected override async Task DoPreviousAsync()
        {
            // A non-empty State means a state was picked, so back goes to the state chooser.
            // Otherwise it goes to the country chooser. Each branch publishes a ClearReviewMessage
            // with a different step argument.
            if (!string.IsNullOrEmpty(LostStolenContainer.Current.State))
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseStateViewModel), true, false));
                ClearReviewMessage clearFinalize = new ClearReviewMessage((ILoadable)this, 7, -1);
                _messengerService.Publish(clearFinalize);
            }
            else
            {
                ClearReviewMessage clearFinalize = new ClearReviewMessage((ILoadable)this, 8, -1);
                _messengerService.Publish(clearFinalize);
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseCountryViewModel), true, false));
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Clears both selections and disables Next. LostStolenContainer.Current.PINLost and
        /// Progress keep their last values until an answer is chosen again.
        /// </summary>
        public Task ReloadViewModel()
        {
            YesUserCommand.Selected = false;
            NoUserCommand.Selected = false;
            CompleteUserCommand.Enabled = false;
            return Task.CompletedTask;
        }
    }
}
