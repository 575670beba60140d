using System.Threading.Tasks;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Services.UserMessaging;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dialogs.ReplaceCard;
using SelvaVan.Core.ViewModels.Messages;
using MvvmCross.Core.ViewModels;
using Conditions;

#pragma warning disable CS4014
#pragma warning disable CS4024

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    /// <summary>
    /// Verification step of the replace-card workflow; the next command is enabled only while the
    /// entry is exactly CharacterLimit long, going back jumps to the lost-or-stolen step, and a
    /// reload clears the entry.
    /// </summary>
    [Analytics("Replace - SSN", "Replace Card")]
    public class LastFourDigitsSSNViewModel : ReplaceCardWorkflowViewModel, ILoadableViewModel, IReloadableViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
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
        /// Field entry length; Value enables the next command only at exactly 8 characters, so the
        /// two numbers must be changed together.
        /// </summary>
        public int CharacterLimit
        {
            get
            {
                return 8;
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

            // Progress fraction for step 2, e.g. 2 / 5 = 0.4 when TotalSteps is 5. The cast to
            // float keeps integer division from yielding 0.
            InitialProgress = (float)2 / ReviewReplaceCardViewModel.TotalSteps;
        }

        public override void Start()
        {
            base.Start();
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
                // Null, empty, whitespace-only and any length other than 8 all leave the next
                // command disabled.
                if (!string.IsNullOrWhiteSpace(value) && value.Length == 8)
                {
                    InitialProgress = (float)2 / ReviewReplaceCardViewModel.TotalSteps;
                    CompleteUserCommand.Enabled = true;
                }
                else
                    CompleteUserCommand.Enabled = false;
                // Raised even when SetProperty saw no change, so bound views refresh on every
                // assignment.
                RaisePropertyChanged("Value");
            }
        }

        private bool _isLoading;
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
            // Deleting the steps after the target keeps the workflow back stack from holding this
            // step when the member moves forward again.
            _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(LostOrStolenViewModel), deletePreviousSteps: true));
            return Task.CompletedTask;
        }

        public Task ReloadViewModel()
        {
            IsLoading = false;
            // Going through the setter also disables the next command, since an empty string fails
            // the length check.
            Value = "";
            CompleteUserCommand.Enabled = false;
            return Task.CompletedTask;
        }
    }
}
