/*
 * Drives the destinations step of the travel notification workflow, where the user types where
 * they are going, limited to 90 characters. Each edit to Value updates the progress bar, the
 * Complete button and a characters-left hint. Going back publishes a ClearReviewMessage and
 * navigates to TravelDatesViewModel. Going forward stores the text in the shared
 * TravelNotificationsContainer, which broadcasts it to the review screen, and then finalizes the
 * workflow.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
    [Analytics("Travel Notifications - Destinations", "Travel Notifications")]
    public class TravelDestinationsViewModel : WorkflowViewModel, ICharacterLimitFieldEntryViewModel<string> {
        public override string HelpKey => "TravelDestinationsViewModel.HelpText";

        /// <summary>
        /// Position of this screen in the workflow, used with
        /// ReviewTravelNotificationsViewModel.TotalSteps to compute progress.
        /// </summary>
        const int UserIndex = 3;

        public TravelDestinationsViewModel() {
            // Starts at the previous step's fraction, since nothing has been entered yet.
            InitialProgress = (float) (UserIndex - 1) / ReviewTravelNotificationsViewModel.TotalSteps;
            Title = StringServices.LocalizedString("TravelNotifications.Destinations.Label");
            Header = StringServices.LocalizedString("TravelNotifications.Destinations.Header");
            Subheader = StringServices.LocalizedString("TravelNotifications.Destinations.Text");
        }
        
        private string value;
        public string Value {
            get { return value; }
            set {
                SetProperty(ref this.value, value);
                // Moves progress to this step first; the empty and at-limit branches below roll it
                // back to the previous step.
                Progress = (float) UserIndex / ReviewTravelNotificationsViewModel.TotalSteps;
                // Text of 90 or more characters disables Complete, so only 1 to 89 characters
                // enable it.
                if (value != null && value.Length >= CharacterLimit) {
                    Progress = (float) (UserIndex - 1) / ReviewTravelNotificationsViewModel.TotalSteps;

                    CompleteUserCommand.Enabled = false;
                } else if (value == null || value.Length <= 0) {
                    Progress = (float) (UserIndex - 1) / ReviewTravelNotificationsViewModel.TotalSteps;
                    
                    CompleteUserCommand.Enabled = false;
                } else {
                    CompleteUserCommand.Enabled = true;
                }

                // A null value counts as zero characters, so 90 remain. For example, 89 characters
                // leave 1, which picks the singular word.
                int charactersLeft = CharacterLimit - (value != null ? value.Length : 0);

                Hint = string.Format("{0} {1}", charactersLeft,
                    charactersLeft == 1 ? Singular : Plural);
            }
        }

        public int CharacterLimit {
            get { return 90; }
        }

        private string hint;
        public string Hint {
            get { return hint; }
            private set { SetProperty(ref hint, value); }
        }

        readonly static string Singular =
            StringServices.LocalizedString("TravelNotifications.Character.Singular");
        readonly static string Plural =
            StringServices.LocalizedString("TravelNotifications.Character.Plural");

        protected override async Task DoPreviousAsync () {
            _messengerService.Publish(new ClearReviewMessage(this, 3, 7));

            await _navigationService.Navigate<TravelDatesViewModel> ();
        }

        protected override Task DoNext () {
            // Saves only when Item1 of HasBlacklist is false; otherwise nothing is stored and the
            // screen stays put.
            if (!this.HasBlacklist ().Item1) {
                // Setting Destinations also publishes a DestinationsMessage for the review screen.
                TravelNotificationsContainer.Current.Destinations = Value;
                CompleteUserCommand.Enabled = true;

                ChangePresentation(new FinalizeWorkflowPresentationHint(
                    StringServices.LocalizedString("TravelNotifications.AlertTitle.InvalidField"), GetType()));
            }

            return Task.CompletedTask;
        }
    }
}
