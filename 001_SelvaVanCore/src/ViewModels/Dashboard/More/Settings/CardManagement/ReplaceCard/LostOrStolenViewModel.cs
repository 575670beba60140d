/*
 * Drives the replace-card step where the member says whether the card was lost or stolen.
 * Initialize builds the two choice commands and then calls ReloadViewModel, which clears both and
 * disables Next until a choice is made. Picking one option deselects the other, moves progress to
 * step two and enables Next. DoNext sends stolen cards to the lost/stolen review, lost debit cards
 * to the SSN check and other lost cards to delivery options. Going back clears the member-name
 * review row and jumps to the card-choice step.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services.API;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;
using Refit;
using SelvaVan.Core.Constants;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    [Analytics("Replace - Reason", "Replace Card")]
    public class LostOrStolenViewModel : ReplaceCardWorkflowViewModel, IBinaryChoiceViewModel
    {
        public enum OptionType
        {
            YES,
            NO,
        }

        public override string HelpKey => Constants.AccountPages.LostOrStolenCard;

        public LostOrStolenViewModel()
        {
            Title = StringServices.LocalizedString("lbl_ReplaceCardWorkFlow");
            // Float division keeps the fraction non-zero; with integer operands 1 / TotalSteps
            // would be 0 for any TotalSteps above 1.
            InitialProgress = (1f / ReviewReplaceCardViewModel.TotalSteps);
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            Header = StringServices.LocalizedString("lbl_ReplaceCardReason");

            Subheader = StringServices.LocalizedString("lbl_ChooseYourReason");

            CancelUserCommand.Title = StringServices.LocalizedString("lbl_Cancel");

            // Yes carries the lost-card label and No the stolen-card label, so DoNext reads
            // No.Selected as "stolen".
            YesUserCommand = new UserCommand(
                new Action(YesSelected),
                StringServices.LocalizedString("lbl_ReplaceCardMyCardIsLost"))
                { Selected = true };

            NoUserCommand = new UserCommand(
                new Action(NoSelected),
                StringServices.LocalizedString("lbl_ReplaceCardSTolenCard"))
                { Selected = true };

            // Must run after both commands are assigned, since ReloadViewModel dereferences them
            // and would throw on null.
            await ReloadViewModel();
        }

        public UserCommand YesUserCommand
        {
            get
            {
                return yesUserCommand;
            }
            private set
            {
                SetProperty(ref yesUserCommand, value);
            }
        }

        private UserCommand yesUserCommand;

        public UserCommand NoUserCommand
        {
            get
            {
                return noUserCommand;
            }
            private set
            {
                SetProperty(ref noUserCommand, value);
            }
        }

        private UserCommand noUserCommand;

        void NoSelected()
        {
            NoUserCommand.Selected = true;
            YesUserCommand.Selected = false;
            // Progress moves to step two of TotalSteps, so with four steps the fraction goes from
            // 0.25 to 0.5.
            InitialProgress = (2f / ReviewReplaceCardViewModel.TotalSteps);
            CompleteUserCommand.Enabled = true;
        }

        void YesSelected()
        {
            YesUserCommand.Selected = true;
            NoUserCommand.Selected = false;
            InitialProgress = (2f / ReviewReplaceCardViewModel.TotalSteps);
            CompleteUserCommand.Enabled = true;
        }

        async protected override Task DoNext()
        {

            // Only one command can be selected after a choice, because each handler clears the
            // other.
            if (NoUserCommand.Selected)
            {
                var stolenParam = new ReviewLostStolenParameter(ReplaceCardContainer.Current.CardToReplace, null);
                await _navigationService.Navigate<ReviewLostStolenCardViewModel, ReviewLostStolenParameter>(stolenParam, WorkflowViewModel.HintNext);
            }
            else if (ReplaceCardContainer.Current.CardToReplace.CardType == Constants.CardTypes.Debit)
            {
                await NavigateTo<LastFourDigitsSSNViewModel>(WorkflowViewModel.HintNext);
            }
            else
            {
                await NavigateTo<ChooseDeliveryOptionViewModel>(WorkflowViewModel.HintNext);
            }

        }

        protected override async Task DoPreviousAsync()
        {
            // Publishes before navigating so the review screen drops the member-name row before
            // the card-choice step reloads.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewReplaceCardViewModel.RowType.MemberName));

            await _navigationService.ChangePresentation(
                 new JumpToWorkflowStepPresentationHint(
                     typeof(ChooseCardToReplaceViewModel)
                     ,reloadData: true,shouldDismissModalVC: false));
        }

        public async Task ReloadViewModel()
        {
            // Both commands are built selected, so this clears them and disables
            // Next until the member makes a choice.
            NoUserCommand.Selected = false;
            YesUserCommand.Selected = false;
            CompleteUserCommand.Enabled = false;

            // Nothing here awaits, so this only completes the async signature.
            await Task.CompletedTask;
        }
    }
}
