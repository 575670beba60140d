/*
 * Drives the bill pay landing screen. Each time the view appears for a session above anonymous
 * access, RefreshLanding checks eligibility, then either LoadPayees builds the payee menu or
 * LoadCustomerCare offers a call to customer care. Header, SubHeader, PrimaryUserCommand and
 * UserCommands are shared state that whichever branch runs last leaves in place. _customerCare is
 * filled by LoadCustomerCare and read by CallCustomerCare. A messenger subscription taken in the
 * constructor reloads payees on the main thread whenever they change, and Dispose releases it;
 * failed loads register a retry through PrepareForError.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Utilities;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.ViewModels.BillPay;
using SelvaVan.Core.ViewModels.BillPay.PendingPayments;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using TaskExtensions = SelvaVan.Core.Extensions.TaskExtensions;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay
{
    public partial class BillPayLandingViewModel : DashboardLandingViewModel
    {
        private readonly IBillPayService _service;
        private readonly IConfigurationService _numberService;
        private readonly IExternalLinkService _linkService;
        private readonly IBillPayeeAccountsRepository _payeesRepository;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// _tokenRefreshPayees is kept so Dispose can unsubscribe the payee update handler.
        /// </summary>
        private MvxSubscriptionToken _tokenRefreshPayees, _tokenDisclaimerSeen;
        /// <summary>
        /// Set only after a successful phone number load; until then CallCustomerCare does nothing.
        /// </summary>
        private string _customerCare;

        /// <summary>
        /// Hides the inherited Title; Initialize assigns it through base.Title so the inherited
        /// member carries this text.
        /// </summary>
        public new static readonly string Title = Strings.ExternalBillPayTitle;

        public override string HelpKey => "Help_BillPayLanding";

        public BillPayLandingViewModel(IBillPayService service, IConfigurationService numberService, IExternalLinkService linkService,
            IBillPayeeAccountsRepository payeesRepository, IMvxMessenger messenger) : base(messenger)
        {
            _service = service;
            _numberService = numberService;
            _linkService = linkService;
            _payeesRepository = payeesRepository;
            _messenger = messenger;

            // The subscription lasts from construction until Dispose, so payee updates refresh
            // this screen whether or not it is visible.
            _tokenRefreshPayees = messenger.Subscribe<NotifyBillPayeesUpdatedMessage>(OnNotifyUpdatedPayees);
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            base.Title = Title;
            Header = Strings.ExternalBillPayLandingHeader;
            SubHeader = Strings.ExternalBillPayLandingSubHeader;
        }

        public async override void ViewAppearing()
        {
            base.ViewAppearing();
            var sessionRepository = Mvx.Resolve<ISessionRepository>();
            // Anonymous sessions skip the eligibility call and keep the headers set in Initialize.
            if (sessionRepository.CurrentAccessLevel > AccessLevel.Anonymous)
            {
                // Runs on every appearance, so returning to the screen checks eligibility and
                // rebuilds the commands again.
                await RefreshLanding();
            }
        }

        /// <summary>
        /// Checks bill pay eligibility: an eligible member gets the payees, any other member the
        /// customer care number to pay by phone.
        /// </summary>
        private async Task RefreshLanding()
        {
            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call<BooleanResponse>(_service.CheckBillPayEligibility);
            if (!response.IsSuccess)
            {
                // The retry is this method itself, so retrying repeats the eligibility check
                // rather than only the failed step.
                PrepareForError(RefreshLanding);
                return;
            }

            // Only this path passes showDisclaimer true, so an eligible member with no payees is
            // sent to the disclaimer before adding one.
            if (response.Value.Response)
                await LoadPayees(showDisclaimer: true);
            else
                await LoadCustomerCare();
        }

        /// <summary>
        /// Loads the payees.
        /// </summary>
        /// <param name="forced">If set to <c>true</c> forced.</param>
        /// <returns></returns>
        public async Task LoadPayees(bool forced = false, bool showDisclaimer = false)
        {
            // Cleared first because this runs on every appearance and every update message;
            // without it the three menu commands would pile up.
            if (UserCommands != null)
                UserCommands.Clear();

            // Retreive payees
            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call<bool, global::SelvaVan.Core.Models.API.BillPay.Payees.Response>(_payeesRepository.FetchAccounts, forced);
            // A missing Accounts list is treated the same as a failed call.
            if (!response.IsSuccess || response.Value.Accounts == null)
            {
                // The retry passes forced true and leaves showDisclaimer false, so after a failure
                // an empty payee list leads straight to the add-first-payee screen.
                PrepareForError(() => LoadPayees(true));
                return;
            }

            // Determine if payee exists to determine which view should be shown
            if (response.Value.Accounts.Count > 0)
            {
                Header = Strings.ManagePayeesTitle;
                PrimaryUserCommand = new AsyncUserCommand(ShowPayBill, Strings.PayBillTitle);
                SubHeader = Strings.ManagePayeesSubHeader;
                UserCommands.Add(new ImageAsyncUserCommand(ShowPayees, Image.MenuServices, Strings.ManagePayees));
                UserCommands.Add(new ImageAsyncUserCommand(ShowPending, Image.Updated, Strings.PendingPayments));
                UserCommands.Add(new ImageAsyncUserCommand(ShowHistory, Image.History, Strings.PaymentHistory));
            }
            else
            {
                Header = Strings.ManagePayeesTitle;
                // The target is fixed when the command is built. A reload from the update message
                // calls LoadPayees() with defaults, so its command opens the add-first-payee
                // screen.
                PrimaryUserCommand = new AsyncUserCommand(showDisclaimer ? new Func<Task>(ShowPayeeDisclaimerScreen) : new Func<Task>(ShowAddFirstPayeeScreen), Strings.AddPayeeTitle);
                SubHeader = Strings.AddFirstPayeeSubHeader;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:NotifyUpdatedPayees" />.
        /// </summary>
        /// <param name="msg">Notify updated payees message.</param>
        private void OnNotifyUpdatedPayees(NotifyBillPayeesUpdatedMessage msg)
        {
            if (msg != null)
            {
                // The reload is moved to the main thread because it changes bound properties and
                // commands.
                InvokeOnMainThread(() =>
                {
                    // The handler returns void, so the load is started through RunConcurrent
                    // instead of awaited.
                    TaskExtensions.RunConcurrent(LoadPayees());
                });
            }
        }

        /// <summary>
        /// Loads the customer care phone number.
        /// </summary>
        /// <returns></returns>
        private async Task LoadCustomerCare()
        {
            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call<global::SelvaVan.Core.Models.API.Configuration.PhoneNumber.Response>(_numberService.GetPhoneNumber);
            if (!response.IsSuccess)
            {
                PrepareForError(LoadCustomerCare);
                return;
            }

            // The command exists before _customerCare is stored, but both are set in the same
            // synchronous step after the await.
            PrimaryUserCommand = new AsyncUserCommand(CallCustomerCare, Strings.CallCustomerCare);
            _customerCare = response.Value.CustomerCare;
            // The fetched number is placed into the sub header text so it is visible without
            // pressing the command.
            SubHeader = string.Format(Strings.MakePaymentByPhoneDialogMessage, _customerCare);
        }

        /// <summary>
        /// Shows the add payee screen.
        /// </summary>
        /// <returns></returns>
        private async Task ShowAddFirstPayeeScreen()
        {
            await _navigationService.Navigate<ReviewAddPayeeViewModel>();
        }

        /// <summary>
        /// Shows the payee disclaimer screen.
        /// </summary>
        /// <returns></returns>
        private async Task ShowPayeeDisclaimerScreen()
        {
            await _navigationService.Navigate<AddPayeeDisclaimerViewModel, AddPayeeDisclaimerViewParameters>(new AddPayeeDisclaimerViewParameters(true));
        }

        private async Task ShowPending()
        {
            await _navigationService.Navigate<PendingPaymentsViewModel>();
        }

        /// <summary>
        /// Shows the payees.
        /// </summary>
        /// <returns></returns>
        private async Task ShowPayees()
        {
            await _navigationService.Navigate<PayeesViewModel>();
        }

        /// <summary>
        /// Shows the pay bill screen.
        /// </summary>
        /// <returns></returns>
        private async Task ShowPayBill()
        {
            await _navigationService.Navigate<PayBill.ReviewPayBillViewModel>();
        }

        private async Task ShowHistory()
        {
            await _navigationService.Navigate<HistoryV2.BillPayHistoryViewModel>();
        }

        /// <summary>
        /// Calls customer care.
        /// </summary>
        /// <returns></returns>
        private async Task CallCustomerCare()
        {
            // Guards against a press before LoadCustomerCare has succeeded.
            if (_customerCare != null)
            {
                // The analytics event is sent only when a number is available, and before dialing.
                _analyticsService.SendEvent("UserClicked", "HelpExternalBillPayCall", null, null);
                await _linkService.CallPhoneNumber(_customerCare);
            }
        }

        /// <summary>
        /// Shows the disclaimer and waits until it has been seen.
        /// </summary>
        /// <returns></returns>
        private async Task ShowDisclaimer()
        {
            _tokenDisclaimerSeen = _messenger.Subscribe<BillPayeeDisclaimerViewedMessage>(OnDisclaimerSeen);
            await _navigationService.Navigate<AddPayeeDisclaimerViewModel, AddPayeeDisclaimerViewParameters>(new AddPayeeDisclaimerViewParameters(true));
        }

        private void OnDisclaimerSeen(MvxMessage msg)
        {
            _messenger.Unsubscribe<BillPayeeDisclaimerViewedMessage>(_tokenDisclaimerSeen);
            _tokenDisclaimerSeen.Dispose();
            _tokenDisclaimerSeen = null;
            TaskExtensions.RunConcurrent(RefreshLanding());
        }

        public override void Dispose()
        {
            // Only the payee refresh subscription is released here; base.Dispose runs last.
            var token = _tokenRefreshPayees;
            if (token != null)
                _messenger.Unsubscribe<SelvaVan.Core.Services.NotifyBillPayeesUpdatedMessage>(_tokenRefreshPayees);

            base.Dispose();
        }

        internal class BillPayeeDisclaimerViewedMessage : MvxMessage
        {
            public BillPayeeDisclaimerViewedMessage(object sender) : base(sender)
            {
            }
        }
    }
}
