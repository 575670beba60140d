/*
 * A yes/no step in the lost or stolen card workflow that asks whether fraud may be involved.
 * Picking either answer stores it on LostStolenContainer.Current when one exists, enables
 * completion and moves Progress one step on. Next goes to ChooseReasonViewModel, and back jumps to
 * the WarningViewModel step.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    using System;
    using System.Threading.Tasks;
    using MvvmCross.Core.ViewModels;
    using SelvaVan.Core.Services;

    [Analytics("Lost Stolen Possible Fraud", "Report Lost or Stolen")]    
    public class PossibleFraudViewModel : LostStolenWorkflowViewModel, IReloadableViewModel, IBinaryChoiceViewModel
    {
        public enum OptionType
        {
            YES,
            NO,
        }

        public int Step;
        private UserCommand yesUserCommand;
        public UserCommand YesUserCommand
        {
            get { return yesUserCommand; }
            private set { SetProperty(ref yesUserCommand, value); }
        }

        private UserCommand noUserCommand;
        public UserCommand NoUserCommand
        {
            get { return noUserCommand; }
            private set { SetProperty(ref noUserCommand, value); }
        }

        public PossibleFraudViewModel()
        {
            // Step is this screen's position in the workflow. It drives both InitialProgress and
            // the Progress value set after an answer.
            Step = 7;
            Title = StringServices.LocalizedString("Common_Report_Lost_Stolen");
            YesUserCommand = new UserCommand(() =>
            {
                // Yes and No are exclusive: each handler selects its own command and clears the
                // other.
                YesUserCommand.Selected = true;
                CompleteUserCommand.Enabled = true;
                // Without a current container the answer is not stored anywhere and only the
                // buttons change.
                if (LostStolenContainer.Current != null)
                    LostStolenContainer.Current.PossibleFraud = true;
                NoUserCommand.Selected = false;
                
                // The cast to double avoids integer division. For example, with TotalSteps 10, the
                // bar moves from 0.7 to 0.8 once an answer is picked.
                Progress = (Step + 1) / (double)ReviewLostStolenCardViewModel.TotalSteps;
            }, StringServices.LocalizedString("Common_Report_Lost_Stolen_Possible_Fraud_Button_Yes"));

            NoUserCommand = new UserCommand(() =>
            {
                NoUserCommand.Selected = true;
                CompleteUserCommand.Enabled = true;
                if (LostStolenContainer.Current != null)
                    LostStolenContainer.Current.PossibleFraud = false;
                YesUserCommand.Selected = false;
                
                Progress = (Step + 1) / (double)ReviewLostStolenCardViewModel.TotalSteps;
            }, StringServices.LocalizedString("Common_Report_Lost_Stolen_Possible_Fraud_Button_No"));


            CancelUserCommand.Title = StringServices.LocalizedString("CommonString.Cancel");

            Header = StringServices.LocalizedString("CommonString.YesNo");

#pragma warning disable 618
            // Before any answer the bar shows Step/TotalSteps, one step behind the value set on
            // selection.
            InitialProgress = Step / (double)ReviewLostStolenCardViewModel.TotalSteps;
#pragma warning disable 618

            Subheader = StringServices.LocalizedString("Common_Report_Lost_Stolen_Possible_Fraud_Subheader");
        }

        protected override async Task DoNext()
        {
            await NavigateTo<ChooseReasonViewModel>(HintNext);
        }

        protected override Task DoPreviousAsync()
        {
            // Back jumps straight to the WarningViewModel step instead of returning one screen.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint((typeof(WarningViewModel)), true, false));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns the screen to unanswered, so Complete stays disabled until Yes or No is picked
        /// again. PossibleFraud on the container is left unchanged.
        /// </summary>
        public Task ReloadViewModel()
        {
            YesUserCommand.Selected = false;
            NoUserCommand.Selected = false;
            CompleteUserCommand.Enabled = false;

            return Task.CompletedTask; ;
        }
    }
}
