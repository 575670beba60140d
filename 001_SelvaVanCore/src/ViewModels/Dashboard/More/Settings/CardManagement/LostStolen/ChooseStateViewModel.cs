/*
 * Drives one step of the lost-or-stolen card report, where the user picks a state from a
 * searchable list. The constructor sets the texts and the starting progress, and Initialize loads
 * the state list into SearchValues. Choosing a state stores its name and code in the shared
 * LostStolenContainer.Current and moves progress on by one step. Next goes to the PIN-compromised
 * step, while Previous clears the review's state row and jumps back to the country step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    [Analytics("Lost Stolen State", "Report Lost or Stolen")]
    public class ChooseStateViewModel : ListSearchViewModel, IReloadableViewModel
    {
        private IConfigurationService cns;
        private readonly IAlertService ehr;

        public int CharacterLimit
        {
            get { return 20; }
        }
        /// <summary>
        /// Progress is worked out as this step number divided by
        /// ReviewLostStolenCardViewModel.TotalSteps.
        /// </summary>
        public int Step = 16;


        public ChooseStateViewModel(IConfigurationService configurationService, IAlertService alertService)
            : base()
        {
            cns = configurationService;
            Header = StringServices.LocalizedString("ChooseLostStolenStateHeader");
            ehr = alertService;

            Title = StringServices.LocalizedString("DialogTitle_ReportLostOrStolen");
            Subheader = StringServices.LocalizedString("Subheader_ReportLostOrStolen");

            // The cast to double is needed because integer division would give 0 whenever Step is
            // below TotalSteps.
            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps;

        }

        public async override Task Initialize()
        {
            await base.Initialize();
            CancelUserCommand.Title = StringServices.LocalizedString("Cancel");
            await ReloadViewModel();
        }

        protected override void HandleSelection(NameValueRowViewModel vm)
        {
            base.HandleSelection(vm);
            // After a choice, progress shows Step + 1, which is 17, over the same total.
            Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;
            // The name and code go into the shared container, so the choice outlives this view
            // model.
            LostStolenContainer.Current.State = vm.Name;
            Value = vm.Name;
            CodeValue = vm.Value;
            LostStolenContainer.Current.StateCode = vm.Value;
            // Copying Progress into InitialProgress makes the advanced value the new starting
            // point.
            InitialProgress = Progress;
        }

        protected async override Task DoNext()
        {

            await NavigateTo<PINCompromisedViewModel>(WorkflowViewModel.HintNext);
        }

        protected override Task DoPreviousAsync()
        {
            // The review's State row is cleared before jumping back, so a stale state is not
            // shown.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewLostStolenCardViewModel.RowType.State));
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseCountryViewModel)));
            return Task.CompletedTask;
        }

        public async Task ReloadViewModel()
        {
            var balanceCheck = await Utilities.Load.Get().WithOptions(new Utilities.Load.ProxyOptions(false, this)).Call(cns.GetStateList);
            // A failed call leads only to an analytics event and an alert; nothing else happens and
            // the step stays where it is.
            if (!balanceCheck.IsSuccess)
            {
                _analyticsService.SendEvent("Error - REST Endpoint Unavailable", "Error Source", null, new Dictionary<string, string>
                {
                    { "Error Source", "Rest Endpoint"}
                });
                await ehr.AlertAsync(
                     "Unavailable",
                     "Unable to verify the state");
                return;
            }

            // Entries are written through the indexer, so a reload overwrites repeated keys
            // instead of throwing, and keys absent from the new list stay.
            foreach (var state in balanceCheck.Value.Info)
                SearchValues[state.Key] = state.Value;
        }
    }
}
