/*
 * Runs the step of the lost or stolen card workflow where the user says whether the card was lost
 * or stolen. The two radio commands write the reason into the shared LostStolenContainer.Current,
 * keep each other's selection exclusive, enable Continue and move the progress bar one step
 * forward. DoNext reads the card type from the same container: credit cards go straight to the
 * location step, and other cards first fetch delivery options to pick the next screen.
 * DoPreviousAsync jumps back to a step chosen by card type, and ReloadViewModel clears the
 * on-screen choice when the screen is shown again.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;
using static SelvaVan.Core.Services.StringServices;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    [Analytics("Lost Stolen Reason", "Report Lost or Stolen")]
    public class ChooseReasonViewModel : LostStolenWorkflowViewModel, Utilities.ILoadable, IReloadableViewModel
	{
        /// <summary>
        /// Position of this screen in the workflow; progress is Step divided by
        /// ReviewLostStolenCardViewModel.TotalSteps, so if TotalSteps were 12 the bar starts at
        /// 8/12 ≈ 0.67 and reaches 9/12 = 0.75 once a reason is picked.
        /// </summary>
        public int Step = 8;
        public enum LostStolenReason { LOST, STOLEN }

        UserCommand _yesUserCommand;
        public UserCommand YesUserCommand
        {
            get => _yesUserCommand;
            private set => SetProperty(ref _yesUserCommand, value);
        }

        UserCommand _noUserCommand;
        public UserCommand NoUserCommand
        {
            get => _noUserCommand;
            private set => SetProperty(ref _noUserCommand, value);
        }

        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        ICardManagementService cms;
        IAlertService _alertService;

        public ChooseReasonViewModel(ICardManagementService cardManagementService, IAlertService alertService)
		{
            cms = cardManagementService;
            Title = LocalizedString("Title");
            Header = LocalizedString("HeaderLabelName");
            Subheader = LocalizedString("SubheaderLabelName");
            // The Yes choice records LOST and the No choice records STOLEN; each clears the
            // other's selection so only one radio button shows as chosen.
            YesUserCommand = new UserCommand(() =>
            {
                YesUserCommand.Selected = true;
                NoUserCommand.Selected = false;
                LostStolenContainer.Current.Reason = CardStatusReason.LOST;
                CompleteUserCommand.Enabled = true;
                // The cast to double is needed because Step + 1 and TotalSteps are integers, and
                // integer division would give 0 for any fraction below one.
                Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;
                _analyticsService.SendEvent("Radio Button", "Tap", YesUserCommand.Title);
            }, LocalizedString("LostReasonLabelName"));
            NoUserCommand = new UserCommand(() =>
            {
                YesUserCommand.Selected = false;
                NoUserCommand.Selected = true;
                CompleteUserCommand.Enabled = true;
                LostStolenContainer.Current.Reason = CardStatusReason.STOLEN;
                Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;
                _analyticsService.SendEvent("Radio Button", "Tap", NoUserCommand.Title);
            }, LocalizedString("StolenReasonLabelName"));
            CancelUserCommand.Title = LocalizedString("CancelLabelName");
            // Continue stays disabled until one of the two reasons is chosen.
            CompleteUserCommand.Enabled = false;
            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps ;
            _alertService = alertService;
        }

        protected override async Task DoNext()
        {
            // A credit card report goes on to where the card was lost; the other cards choose how
            // the new card is delivered.
            if (LostStolenContainer.Current.LostStolenCard.CardType == CardInfoType.Credit)
            {
                await NavigateTo<ChooseLocationViewModel>(HintNext);
                return;
            }

            // Passes this screen to the load helper as the loadable, so the call's loading state
            // can be shown on it; the request names the LostStolen delivery feature and the card
            // number from the container.
            var response = await Utilities.Load.Get().WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(cms.GetDeliveryOptions, DeliveryFeatureType.LostStolen.ToString(), LostStolenContainer.Current.LostStolenCard.CardNumber);
            if (response.IsSuccess)
            {
                // A replacement cannot be delivered when the response has no delivery options or
                // when none of them is available; only then is the no-card step shown instead of
                // delivery options.
                if (response.Value.Info == null || response.Value.CardDeliveryOptions == null
                || response.Value.CardDeliveryOptions.All(o => o.IsAvailable == false))
                {
                    // say you cant replace the card
                    await NavigateTo<NewCardUnavailableViewModel>(HintNext);
                    return;
                }
                else
                {
                    // At least one delivery option is available, so the user goes on to choose how
                    // the replacement is delivered.
                    await NavigateTo<LostStolenDeliveryViewModel>(HintNext);
                }
            }
            else
            {
                // On failure, the continue tap is still reported; the load proxy shows the error.
                _analyticsService.SendEvent("Radio Button", "Tap", LocalizedString("ContinueKey"));
            }
            return;
        }

        protected override Task DoPreviousAsync()
        {
			// Credit cards jump back to the possible-fraud step and debit cards to the warning
			// step; ATM and any other card type make no jump here.
			switch (LostStolenContainer.Current.LostStolenCard.CardType)
            {
                case CardInfoType.Credit:
                    _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(PossibleFraudViewModel)));
                    break;
                case CardInfoType.Debit:
                    _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(WarningViewModel)));
                    break;
                case CardInfoType.ATM:
                    break;
                default:
                    break;
            }
            // The clear-review message is published for every card type, including those that made
            // no jump.
            _messengerService.Publish(new ClearReviewMessage(this, 1));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears both radio selections and disables Continue, so a reason must be chosen again;
        /// the Reason already stored in the container is left unchanged.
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
