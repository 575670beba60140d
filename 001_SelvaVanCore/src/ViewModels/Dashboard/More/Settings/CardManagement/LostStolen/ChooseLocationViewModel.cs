/*
 * Runs the step of the lost or stolen card workflow where the user picks where the loss happened.
 * On initialization the view model fetches locations from the card management service, wraps each
 * key and name pair in a LocationOptionViewModel and restores any earlier choice. A selection is
 * written to the shared LostStolenContainer.Current, so later steps see it and a return visit can
 * reselect it. Next goes to ChooseCountryViewModel, while previous publishes a ClearReviewMessage
 * and then jumps straight back to ChooseReasonViewModel.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    [Analytics("Lost Stolen Location", "Report Lost or Stolen")]
    public class ChooseLocationViewModel : LostStolenWorkflowViewModel, ILoadable, IMultipleChoiceViewModel<LocationOptionViewModel>
    {
        public override string HelpKey
        {
            get { return base.HelpKey; }
        }

        /// <summary>
        /// Position of this screen in the workflow, used as Step / TotalSteps for progress; with a
        /// total of 10 steps, progress starts at 0.6 and becomes 0.7 once a location is chosen.
        /// </summary>
        public int Step = 6;

        private readonly ICardManagementService _cm;
        private readonly IAlertService _alertService;

        public ChooseLocationViewModel(ICardManagementService cardManagementService, IAlertService alertService)
        {
            _cm = cardManagementService;
            _alertService = alertService;

            // The double cast avoids integer division, which would give 0 whenever Step is less
            // than TotalSteps.
            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps;
            Title = "SettingsLostStolenTitle".LocalizedString();
            Subheader = "SettingsLostStolenCreditWorkflowLocationSubheader".LocalizedString();
            Header = "SettingsLostStolenCreditWorkflowLocationHeader".LocalizedString();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            CancelUserCommand.Title = "SettingsLostStolenCancelTitle".LocalizedString();
            await ReloadViewModel();
        }

        public ICommand CellSelectedCommand
        {
            get
            {
                // Each read of this property builds a new command, and every one of them forwards
                // the tapped row to HandleSelection.
                return new MvvmCross.Core.ViewModels.MvxCommand<LocationOptionViewModel>(HandleSelection);
            }
        }

        private LocationOptionViewModel _previousSelected;
        /// <summary>
        /// Keeps at most one row selected by clearing the row tracked from the last call, and is
        /// called both by taps and by ReloadViewModel to restore a saved choice; location must not
        /// be null.
        /// </summary>
        public void HandleSelection(LocationOptionViewModel location)
        {
            if (_previousSelected != null)
            {
                _previousSelected.Selected = false;
            }

            location.Selected = true;
            _previousSelected = location;

            // Stores a fresh info object, so the container holds both the location value and its
            // display name.
            LostStolenContainer.Current.Location = new CreditCardLossLocationInfo(location.Location, location.Name);

            // The complete command stays usable only once a location has been picked.
            CompleteUserCommand.Enabled = true;

            // Progress moves one step past this screen to show that the step is done.
            Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;

            _analyticsService.SendEvent("Workflow", "Next Chosen Location", location.Name);
        }

        bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                SetProperty(ref _isLoading, value, nameof(IsLoading));
            }
        }

        ObservableCollection<LocationOptionViewModel> _options = new ObservableCollection<LocationOptionViewModel>();
        public ObservableCollection<LocationOptionViewModel> Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        protected override async Task DoNext()
        {
            await NavigateTo<ChooseCountryViewModel>(WorkflowViewModel.HintNext);
        }

        protected override Task DoPreviousAsync()
        {
            // Publishes the message before the presentation change, so listeners act on it before
            // the jump back.
            _messengerService.Publish(new ClearReviewMessage(this, 0, -1));

            // Goes directly to the reason step rather than stepping back one screen.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseReasonViewModel), true));

            return Task.CompletedTask;
        }

        public async Task ReloadViewModel()
        {
            // A failed fetch adds no options; the load proxy shows its message.
            Result<Models.API.CardManagement.Locations.Response> locationResult = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_cm.GetLocations);

            if (locationResult.IsSuccess)
            {
                // Each successful call appends to Options without clearing it, so each call adds
                // every returned location again.
                foreach (var location in locationResult.Value.Locations)
                {
                    var optionViewModel = new LocationOptionViewModel(location.Key, location.Value);

                    Options.Add(optionViewModel);

                    // Matches the saved choice by name, and the null-conditional chain skips the
                    // check when there is no container or no saved location; if two options share
                    // that name, the later one ends up selected.
                    if (LostStolenContainer.Current?.Location?.Name == optionViewModel.Name)
                    {
                        HandleSelection(optionViewModel);
                    }
                }
            }

            // The screen name is sent whether or not the fetch succeeded.
            _analyticsService.SendScreenName("Lost Stolen Location", "Report Lost or Stolen");
        }
    }

    /// <summary>
    /// A selectable row that pairs a loss location value with the name shown to the user; the
    /// workflow reads both through ChooseLocationViewModel.
    /// </summary>
    public class LocationOptionViewModel : RowViewModel, IOptionViewModel
    {
        CreditCardLossLocation _location;
        public CreditCardLossLocation Location
        {
            get
            {
                return _location;
            }
            set
            {
                SetProperty(ref _location, value, nameof(Location));
            }
        }

        string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);
            }
        }

        public LocationOptionViewModel(CreditCardLossLocation location, string name) : base(true, false)
        {
            Location = location;
            Name = name;
        }
    }

    /// <summary>
    /// Plain holder that the selection handler writes into the workflow container.
    /// </summary>
    public class CreditCardLossLocationInfo
    {
        public CreditCardLossLocation Location;

        public string Name;

        public CreditCardLossLocationInfo(CreditCardLossLocation location, string name)
        {
            Location = location;
            Name = name;
        }
    }

    public class ChooseLostStolenCardParameters
    {
        public string CardId;

        public ChooseLostStolenCardParameters(string cardId)
        {
            CardId = cardId;
        }
    }
}
