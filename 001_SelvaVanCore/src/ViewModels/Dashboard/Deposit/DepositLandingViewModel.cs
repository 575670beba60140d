/*
 * Runs the deposit landing screen. Each time the screen appears, it asks the deposit service
 * whether the user is enrolled. The answer sets the primary command: scan a check when enrolled,
 * or open the enrollment disclaimer when not. A deposit history command is always added beside it.
 * An enrollment message from the messenger marks the user enrolled, rebuilds the commands and
 * queues a scan for the next resume. Failed loads pass the failing method to PrepareForError as
 * its retry.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    public class DepositLandingViewModel
        : DashboardLandingViewModel
    {
        private readonly IDepositService _depositService;
        private readonly ICameraPermissionService _cameraPermissionService;
        private readonly IConfigurationService _numberService;
        private readonly IExternalLinkService _linkService;
        /// <summary>
        /// The messenger ties the subscription's life to this token, so keeping it in a field keeps
        /// EnrollmentChanged subscribed for as long as the view model lives.
        /// </summary>
        private readonly MvxSubscriptionToken _depositScreenTakeOverToken;
        /// <summary>
        /// EnrollmentChanged sets this and Resume clears it, so one enrollment leads to at most one
        /// automatic scan.
        /// </summary>
        private bool _scanOnResume;
        private bool _isEnrolled;
        /// <summary>
        /// Stays null until Configure succeeds, and while it is null GetCustomerCare does nothing.
        /// </summary>
        private string _customerCare;

        /// <summary>
        /// Localized once for the type, and the constructor copies it into the inherited title.
        /// </summary>
        public static readonly string Title = StringServices.LocalizedString("DepositTitle");

        /// <summary>
        /// Receiving this message runs EnrollmentChanged.
        /// </summary>
        public class UserEnrolledMessage : MvxMessage
        {
            public UserEnrolledMessage(object sender) : base(sender) { }
        }

        public override string HelpKey => HelpKeys.Deposit.Landing;

        public DepositLandingViewModel(IDepositService depositService
                                      ,IConfigurationService numberService
                                      ,IExternalLinkService linkService
                                      ,ICameraPermissionService cameraPermissionService
                                      ,IMvxMessenger service) : base(service)
        {
            _depositService = depositService;
            // Subscribing here, not on appearing, means an enrollment is recorded even while this
            // screen is not visible.
            _depositScreenTakeOverToken = service.Subscribe<UserEnrolledMessage>(EnrollmentChanged);

            base.Title = Title;
            _linkService = linkService;
            _cameraPermissionService = cameraPermissionService;
            _numberService = numberService;
        }

        /// <summary>
        /// Runs the enrollment check again on every appearance, so the commands are rebuilt each
        /// time the screen is shown.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await CheckEnrolled();
        }

        public override void Resume()
        {
            base.Resume();

            if (_scanOnResume)
            {
                // The flag is cleared before the scan starts, so a second Resume cannot start a
                // second scan.
                _scanOnResume = false;
                Task.Run(ResumeScan);
            }
        }

        public async Task CheckEnrolled()
        {
            // The IsEnrolled call goes through the Load helper with options bound to this view
            // model.
            var enrolled = await Load.Get()
                                     .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                     .Call(_depositService.IsEnrolled);
            if (enrolled.IsSuccess)
            {
                // A successful response shows the deposit options: scanning when enrolled and
                // the enrollment disclaimer when not, with history beside it.
                _isEnrolled = enrolled.Value.Response;
                ShowDepositOptions();
            }
            else
            {
                // Passes this method itself, so a retry repeats the whole enrollment check.
                PrepareForError(CheckEnrolled);
            }
        }

        private async Task Configure()
        {
            var phoneNumberResponse = await Load.Get()
                                                 .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                                 .Call(_numberService.GetPhoneNumber);

            if (phoneNumberResponse.IsSuccess)
            {
                // The number is kept for GetCustomerCare and is also placed into the sub-header
                // text.
                _customerCare = phoneNumberResponse.Value.CustomerCare;

                Image = Image.DepositCheck;
                SubHeader = StringServices.LocalizedString("DepositMessage", _customerCare);

                PrimaryUserCommand = new AsyncUserCommand(GetCustomerCare,
                                                          StringServices.LocalizedString("HelpScreenContact"),
                                                          true, false);
            }
            else
                PrepareForError(Configure);
        }

        private void ShowDepositOptions(UserEnrolledMessage message = null)
        {
            // Clearing first keeps repeated calls from this method and EnrollmentChanged from
            // adding the history command twice.
            UserCommands.Clear();

            Header = StringServices.LocalizedString("ReceiveFundsFromTitle");
            SubHeader = StringServices.LocalizedString("DepositMessageLoading");

            // The cast gives both method groups a common delegate type so the conditional
            // expression compiles.
            var primaryAction = _isEnrolled ? (Func<Task>)ScanMyCheck : StartDepositEnrollment;

            PrimaryUserCommand = new AsyncUserCommand(primaryAction, StringServices.LocalizedString("DepositButtonText"), true, false);

            UserCommands.Add(new AsyncUserCommand(ViewDepositHistory, StringServices.LocalizedString("TransferFundsReviewViewHistory"), true, false));
        }

        /// <summary>
        /// Granted goes straight to scanning, Unknown asks for access first, and any other
        /// result shows the denied dialog.
        /// </summary>
        private async Task ScanMyCheck()
        {
            // If we have camera permissions we can jump right into scanning
            if (_cameraPermissionService.Permission == CameraPermission.Granted)
                await _navigationService.Navigate<ReviewDepositViewModel>();
            else if (_cameraPermissionService.Permission == CameraPermission.Unknown)
            {
                // Ask the user for camera permissions before continuing
                await _navigationService.Navigate<RequestCameraPermissionDialogViewModel>();
            }
            else
            {
                // Any permission that is neither Granted nor Unknown ends here.
                var parameters = new PermissionDeniedDialogParameters(
                    StringServices.LocalizedString("ReceiveFundsFromCameraPermissionTitle"),
                    StringServices.LocalizedString("ReceiveFundsFromCameraPermissionSubtitle"),
                    Image.DepositCheck);

                await _navigationService.Navigate<PermissionDeniedDialogViewModel, PermissionDeniedDialogParameters>(parameters);
            }
        }

        private async Task ViewDepositHistory()
        {
            await NavigateTo<DepositHistoryViewModel>();
        }

        private async Task StartDepositEnrollment()
        {
            await NavigateTo<DepositEnrollDisclaimerViewModel>();
        }
         
        private async Task GetCustomerCare()
        {
            if (_customerCare == null)
                return;

            // The analytics event is sent only when a number is present, just before the call is
            // placed.
            _analyticsService.SendEvent("DepositYourChecks", "CallSupport");

            await _linkService.CallPhoneNumber(_customerCare);
        }

        private void EnrollmentChanged(UserEnrolledMessage message)
        {
            // Both flags are set before ShowDepositOptions runs, so the rebuilt primary command is
            // ScanMyCheck.
            _scanOnResume = true;
            _isEnrolled = true;
            ShowDepositOptions(message);
        }

        /// <summary>
        /// A task-returning wrapper that Resume hands to Task.Run.
        /// </summary>
        private async Task ResumeScan()
        {
            await ScanMyCheck();
        }
    }
}
