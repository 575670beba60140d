/*
 * Runs the replace-card workflow step that asks for the last four digits of the Social Security
 * Number. The Value setter enables the next command only for a four-character entry. DoNext stores
 * the digits in the shared ReplaceCardContainer.Current, has the server validate them, then loads
 * the card's holders and routes to member choice or delivery. Previous jumps back to the
 * lost-or-stolen step, and ReloadViewModel clears the entry when the step is revisited.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SelvaVan.Core.Utilities;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;
using Conditions;

#pragma warning disable CS4014
#pragma warning disable CS4024

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    [Analytics("Replace - SSN", "Replace Card")]
    public class LastFourDigitsSSNViewModel : ReplaceCardWorkflowViewModel, ILoadableViewModel, IReloadableViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
        /// <summary>
        /// Supplies the two server calls DoNext makes: SSN validation and the member-name lookup.
        /// </summary>
        private readonly ICardManagementService _cardManagementService;
        private readonly IAccountsRepository _accountsRepository;
        private readonly ISettingsRepository _settingsRepository;

        public override string HelpKey
        {
            get
            {
                return "cardMgmt_lastFourSSN";
            }
        }

        /// <summary>
        /// Field entry length; Value enables the next command only at exactly 4 characters, so the
        /// two numbers must be changed together.
        /// </summary>
        public int CharacterLimit
        {
            get
            {
                return 4;
            }
        }

        public LastFourDigitsSSNViewModel(ICardManagementService cardManagementService, IAccountsRepository accountsRepo, ISettingsRepository settings)
        {
            _cardManagementService = cardManagementService;
            _settingsRepository = settings;
            _accountsRepository = accountsRepo;

            Header = StringServices.LocalizedString("We just need to verify a few things.");
            Title = StringServices.LocalizedString("Enter the last four digits");
            Subheader = StringServices.LocalizedString("Social Security Number");

            // The float cast keeps the division fractional; integer division would yield 0
            // whenever TotalSteps exceeds 2.
            InitialProgress = (float)2 / ReviewReplaceCardViewModel.TotalSteps;
        }

        public override void Start()
        {
            base.Start();
            // Gives this step's cancel command its localized label.
            CancelUserCommand.Title = StringServices.LocalizedString("Cancel");
        }

        public string Hint
        {
            get
            {
                return "Last four digits of SSN";
            }
        }

        private string _value;
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                SetProperty(ref _value, value);
                // Null, empty, whitespace-only and any length other than 4 all leave the next
                // command disabled.
                if (!string.IsNullOrWhiteSpace(value) && value.Length == 4)
                {
                    // Sets the same progress fraction as the constructor.
                    InitialProgress = (float)2 / ReviewReplaceCardViewModel.TotalSteps;
                    CompleteUserCommand.Enabled = true;
                }
                else
                    CompleteUserCommand.Enabled = false;
                // Notifies bindings of Value on every set, including sets where SetProperty found
                // the value unchanged.
                RaisePropertyChanged("Value");
            }
        }

        private bool _isLoading;
        /// <summary>
        /// Part of the ILoadableViewModel contract; ReloadViewModel resets it to false.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        protected override Task DoPreviousAsync()
        {
            // Jumps straight to the LostOrStolenViewModel step and asks it to reload its data.
            // Nothing is awaited, so an already completed task is returned.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(LostOrStolenViewModel), reloadData: true));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The entered digits are checked by the server first. A wrong answer stays on this step
        /// (the load proxy shows the server's message); a right one loads the card's holders and
        /// goes on to the member choice when there is more than one, else to delivery.
        /// </summary>
        protected override async Task DoNext()
        {
            // Saved before validation, so the container keeps the entered digits even when the
            // server rejects them.
            ReplaceCardContainer.Current.LastFourSSN = Value;
            var validation = await Load.Post(new Models.API.CardManagement.ValidateSSN.ValidateSSNRequest { SSN = Value })
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_cardManagementService.ValidateSSN);
            // A failed call and a false Response both end here, so the user stays on this step.
            if (!validation.IsSuccess || !validation.Value.Response)
            {
                return;
            }

            var names = await Load.Post(new Models.API.CardManagement.MemberNames.Request { CardNumber = ReplaceCardContainer.Current.CardToReplace.CardNumber })
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_cardManagementService.GetMemberNames);
            if (!names.IsSuccess)
            {
                return;
            }

            // Replaces any earlier holder list with fresh row view models, one per holder returned
            // for the card being replaced.
            ReplaceCardContainer.Current.Members = new ObservableCollection<CardHolderRowViewModel>(names.Value.CardHolderList.Select(member => new CardHolderRowViewModel(member)));
            if (ReplaceCardContainer.Current.Members.Count > 1)
            {
                await NavigateTo<ChooseMemberViewModel>(HintNext);
            }
            else
            {
                // With exactly one holder it becomes the chosen member. With an empty list,
                // FirstOrDefault gives null, so Member is null and the flow still goes on to
                // delivery.
                ReplaceCardContainer.Current.Member = ReplaceCardContainer.Current.Members.FirstOrDefault()?.Member;
                await NavigateTo<ChooseDeliveryOptionViewModel>(HintNext);
            }
        }

        /// <summary>
        /// Called when the step is shown again. Setting Value to an empty string already disables
        /// the next command through the setter, and the explicit assignment afterwards leaves it
        /// disabled as well.
        /// </summary>
        public Task ReloadViewModel()
        {
            IsLoading = false;
            Value = "";
            CompleteUserCommand.Enabled = false;
            return Task.CompletedTask;
        }
    }
}
