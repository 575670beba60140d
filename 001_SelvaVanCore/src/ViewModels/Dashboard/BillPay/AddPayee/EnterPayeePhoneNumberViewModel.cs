/*
 * Collects the payee phone number in the add-payee bill pay workflow. Each edit of PhoneNumber,
 * directly or through Value, re-decides whether the complete command is enabled. On next, the
 * number is checked by the configuration service, then stored in the shared AddPayeeContainer
 * before the workflow jumps to review. Going back clears later review rows and returns to the
 * account-number step.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee {
    using SelvaVan.Core.Extensions;
    using SelvaVan.Core.Services;
    using SelvaVan.Core.Services.API.Configuration;
    using SelvaVan.Core.Utilities;
    using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Platform;
    using System;
    using System.Threading.Tasks;

    [Analytics("Bill Pay - Payee Phone", "Bill Pay")]
    public class EnterPayeePhoneNumberViewModel : BillPayWorkflowViewModel, ILoadableViewModel, ICharacterLimitFieldEntryViewModel<string>, INoCharacterFilter {
        public EnterPayeePhoneNumberViewModel(IConfigurationService service) {
            // StepIndex is a static field, so it is set before this runs; 2 / 4 is integer
            // division giving 0, so InitialProgress is 0.
            InitialProgress = (double)StepIndex / ReviewAddPayeeViewModel.TotalSteps;

            this.service = service;

            Title = StringServices.LocalizedString("TEXT_HINT_ADD_PAYEE_CONTAINER_PHONE_NUMBER");
            Hint = StringServices.LocalizedString("TEXT_HINT_ADD_PAYEE_CONTAINER_PHONE_NUMBER");

            Header = StringServices.LocalizedString("TEXT_ADD_PAYEE_ENTER_PAYEE_PHONE_NUMBER");
            Subheader = StringServices.LocalizedString("TEXT_ADD_PAYEE_ENTER_PAYEE_PHONE_NUMBER_SUBHEADER");
        }

        public string Hint {
            get { return hint; }
            set { hint = value; }
        }

        public string PhoneNumber {
            get { return phoneNumber; }
            set {
                SetProperty(ref phoneNumber, value);
                if (!string.IsNullOrWhiteSpace(value)) {
                    // Formatting characters are stripped before counting, so "555-123-4567"
                    // becomes "5551234567", whose 10 characters match CharacterLimit and enable
                    // the command. Spaces and other characters are not stripped and still count.
                    if (value.Replace("+", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("-", string.Empty).Replace(".", string.Empty).Length == CharacterLimit)
                        CompleteUserCommand.Enabled = true;
                    else
                        CompleteUserCommand.Enabled = false;
                }
                else
                    CompleteUserCommand.Enabled = false;

                RaisePropertyChanged(nameof(PhoneNumber));
            }
        }

        /// <summary>
        /// The field-entry interface reads and writes through PhoneNumber, so the enable check runs
        /// on every change.
        /// </summary>
        public string Value {
            get { return PhoneNumber; }
            set { PhoneNumber = value; }
        }

        public bool IsLoading {
            get { return _IsLoading; }
            set { SetProperty(ref _IsLoading, value); }
        }

        public int CharacterLimit {
            get { return 10; }
        }

        protected override async Task DoPreviousAsync() {
            // Publishes ClearReviewMessage for the phone number row and those after it before navigating
            // back to the account-number step.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewAddPayeeViewModel.RowType.PayeePhoneNumber));
            await NavigateTo<EnterAccountNumberViewModel>(HintPrevious);
        }

        protected override async Task DoNext() {
            // Stops before any service call when HasBlacklist reports a match.
            if (this.HasBlacklist().Item1)
                return;

            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call<string, Models.API.StringResponse>(service.ValidatePhoneNumber, PhoneNumber);
            // A failed call or an invalid result leaves the user on this step with nothing stored.
            if (response.IsSuccess && response.Value.IsValid) {
                AddPayeeContainer.Current.PhoneNumber = PhoneNumber;
                // With InitialProgress at 0, this sets Progress to 5 / TotalSteps.
                Progress = InitialProgress + 5.0 / ReviewAddPayeeViewModel.TotalSteps;
                ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("TEXT_ADD_PAYEE_REVIEW"), this.GetType()));
            }
        }

        private static readonly int StepIndex = 2 / 4;

        private readonly IConfigurationService service;
        private string hint;
        private string phoneNumber;
        public bool _IsLoading;

    }
}
