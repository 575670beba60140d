/*
 * Warning step of the lost/stolen workflow, shown as step three of
 * ReviewLostStolenCardViewModel.TotalSteps. Prepare keeps the incoming replace-card info and, when
 * both it and the replace-card container hold a card, copies that card into the lost/stolen
 * container. Initialize then reads the container to choose debit or credit analytics and warning
 * text. Continue goes to the possible-fraud question for credit cards and to the reason picker
 * otherwise, while Back jumps to a screen chosen by where the user came from.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    public class WarningParameters
    {
        public ReplaceCardInfo CardInfo;

        public WarningParameters(ReplaceCardInfo cardInfo)
        {
            CardInfo = cardInfo;
        }
    }

    public class WarningViewModel : LostStolenWorkflowViewModel, IMvxViewModel<WarningParameters>
    {
        /// <summary>
        /// The initializer value is replaced by 3 in the constructor, so this screen always reports
        /// step 3.
        /// </summary>
        public int Step = 0;
        ReplaceCardInfo uim;

        public Image WarningImage => Image.creditTitle;
        public string SubheaderHighlightedText { get { return StringServices.LocalizedString("settings_card_management_lost_stolen_warning_message"); } }
        public WarningViewModel()
        {
            Step = 3;
            Title = StringServices.LocalizedString("settings_card_management_lost_stolen");
            // The cast avoids integer division: with a TotalSteps of 6 the bar starts at 3 / 6 =
            // 0.5 instead of 0.
            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps;
            Header = StringServices.LocalizedString("settings_card_management_lost_stolen_warning_header");
            CancelUserCommand.Title = StringServices.LocalizedString("common_cancel");
            CompleteUserCommand.Title = StringServices.LocalizedString("common_continue");
            CompleteUserCommand.Enabled = true;
        }

        /// <summary>
        /// MvvmCross calls this before Initialize, so the container card is in place by the time
        /// Initialize reads it.
        /// </summary>
        public void Prepare(WarningParameters parameter)
        {
            // Kept even when null, because DoPreviousAsync uses its presence to know the user
            // arrived from the replace-card flow.
            uim = parameter.CardInfo;
            if ((uim != null) && (ReplaceCardContainer.Current.CardToReplace != null))
            {
                LostStolenContainer.Current.LostStolenCard = ReplaceCardContainer.Current.CardToReplace;
            }
        }
        public async override Task Initialize()
        {
            await base.Initialize();
            // Only a debit card gets the debit texts; any other case, including no current
            // container, gets the credit ones.
            if (LostStolenContainer.Current != null && LostStolenContainer.Current.LostStolenCard.CardType == Models.API.CardManagement.CardInfoType.Debit)
            {
                _analyticsService.SendScreenName("DebitCardManagement", "LostOrStolenWarning_ToolTip");
                Subheader = StringServices.LocalizedString("settings_card_management_lost_stolen_debit_warning_message");
            }
            else
            {
                _analyticsService.SendScreenName("CreditCardManagement", "LostOrStolenWarning_ToolTip");
                Subheader = StringServices.LocalizedString("settings_card_management_lost_stolen_credit_warning_message");
            }
        }

        protected override async Task DoNext()
        {
            // Only credit cards are asked about possible fraud before the reason is chosen.
            if (LostStolenContainer.Current.LostStolenCard.CardType == Models.API.CardManagement.CardInfoType.Credit)
            {
                await NavigateTo<PossibleFraudViewModel>(HintNext);
            }
            else
            {
                await NavigateTo<ChooseReasonViewModel>(HintNext);
            }
        }

        protected override Task DoPreviousAsync()
        {
            // A card passed in means this step was entered from the lost-or-stolen choice, so Back
            // returns there instead of to the card list.
            if (uim != null)
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(LostOrStolenViewModel), true, false));
            }
            else
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseLostStolenCardViewModel), true, false));
            }
            return Task.CompletedTask;
        }
    }
}
